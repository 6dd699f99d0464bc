/*
 * Service message with Swedish and English text and an optional expiry. It has no
 * JsonPropertyName, and System.Text.Json ignores these DataMember names.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

public class ServiceInformationV4
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "textSv")]
    public string TextSv { get; set; }

    [DataMember(Name = "textEn")]
    public string TextEn { get; set; }

    [DataMember(Name = "expires")]
    public DateTime? Expires { get; set; }
}
