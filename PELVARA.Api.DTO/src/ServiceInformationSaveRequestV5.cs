/*
 * Save request that adds a priority, Swedish and English titles, and a link with link text in both
 * languages to the fields of the V4 request. It restates every field instead of inheriting from
 * V4, so a change to one class does not carry over to the other.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO;

[DataContract]
public class ServiceInformationSaveRequestV5 : AbstractChecksumRequest
{
    [DataMember(Name = "id")]
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [DataMember(Name = "textSv")]
    [JsonPropertyName("textSv")]
    public string TextSv { get; set; }

    [DataMember(Name = "textEn")]
    [JsonPropertyName("textEn")]
    public string TextEn { get; set; }

    [DataMember(Name = "minBuild")]
    [JsonPropertyName("minBuild")]
    public int? MinBuild { get; set; }

    [DataMember(Name = "maxBuild")]
    [JsonPropertyName("maxBuild")]
    public int? MaxBuild { get; set; }

    [DataMember(Name = "start")]
    [JsonPropertyName("start")]
    public DateTime? Start { get; set; }

    [DataMember(Name = "stop")]
    [JsonPropertyName("stop")]
    public DateTime? Stop { get; set; }

    [DataMember(Name = "platform")]
    [JsonPropertyName("platform")]
    public string Platform { get; set; }

    /// <summary>
    /// Not nullable, so an omitted creation time stays 0001-01-01.
    /// </summary>
    [DataMember(Name = "created")]
    [JsonPropertyName("created")]
    public DateTime Created { get; set; }

    /// <summary>
    /// Nullable, so an omitted priority stays null instead of becoming 0.
    /// </summary>
    [DataMember(Name = "priority")]
    [JsonPropertyName("priority")]
    public int? Priority { get; set; }

    [DataMember(Name = "titleSv")]
    [JsonPropertyName("titleSv")]
    public string TitleSv { get; set; }

    [DataMember(Name = "titleEn")]
    [JsonPropertyName("titleEn")]
    public string TitleEn { get; set; }

    /// <summary>
    /// Link is a single string for both languages, and only its display text is split into Sv and
    /// En.
    /// </summary>
    [DataMember(Name = "link")]
    [JsonPropertyName("link")]
    public string Link { get; set; }

    [DataMember(Name = "linkTextSv")]
    [JsonPropertyName("linkTextSv")]
    public string LinkTextSv { get; set; }

    [DataMember(Name = "linkTextEn")]
    [JsonPropertyName("linkTextEn")]
    public string LinkTextEn { get; set; }
}
