/*
 * Request listing the line numbers affected by disturbances, with inherited checksum fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Api.DTO.Notification;

[DataContract]
public class NotifyDisturbancesRequestV4 : AbstractChecksumRequest
{
    /// <summary>
    /// No validation attribute here, so a missing list arrives as null.
    /// </summary>
    [DataMember(Name = "disturbedLines")]
    [JsonPropertyName("disturbedLines")]
    public IList<int> DisturbedLines { get; set; }
}
