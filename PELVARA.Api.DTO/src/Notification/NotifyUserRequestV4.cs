/*
 * Request to notify one user, named by a required user id, with inherited checksum fields.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Api.DTO.Notification;

[DataContract]
public class NotifyUserRequestV4 : AbstractChecksumRequest
{
    [Required]
    [DataMember(Name = "userId")]
    [JsonPropertyName("userId")]
    public string UserId { get; set; }
}
