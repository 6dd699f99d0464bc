/*
 * Request to send a message to one user identified by user id, with inherited checksum fields.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Api.DTO.Notification;

[DataContract]
public class NotifyUserMessageRequestV4 : AbstractChecksumRequest
{
    /// <summary>
    /// Both the user id and the message must be present for model validation to pass.
    /// </summary>
    [Required]
    [DataMember(Name = "userId")]
    [JsonPropertyName("userId")]
    public string UserId { get; set; }

    [Required]
    [DataMember(Name = "message")]
    [JsonPropertyName("message")]
    public string Message { get; set; }
}
