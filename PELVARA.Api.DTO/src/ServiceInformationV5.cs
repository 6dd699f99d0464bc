/*
 * Defines the wire shapes for service information messages. The two full-item classes hold every
 * stored field, with Swedish and English variants of the text, plus a build range, a schedule, a
 * platform and audit timestamps; the V5 item adds an expiry, a priority, titles and link texts.
 * ServiceInformationV5 is the compact form, with one Text, Title and LinkText in place of the
 * language pairs. The full items carry no JsonPropertyName, so their System.Text.Json names come
 * from the serializer options.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO
{
    /// <summary>
    /// Full V4 record: one text per language, with optional build bounds and an optional start/stop
    /// window.
    /// </summary>
    public class ServiceInformationV4FullItem
    {

        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "textSv")]
        public string TextSv { get; set; }

        [DataMember(Name = "textEn")]
        public string TextEn { get; set; }

        /// <summary>
        /// Nullable, so a missing bound stays null instead of being read as 0.
        /// </summary>
        [DataMember(Name = "minBuild")]
        public int? MinBuild { get; set; }

        [DataMember(Name = "maxBuild")]
        public int? MaxBuild { get; set; }

        [DataMember(Name = "start")]
        public DateTime? Start { get; set; }

        [DataMember(Name = "stop")]
        public DateTime? Stop { get; set; }

        [DataMember(Name = "platform")]
        public string Platform { get; set; }

        [DataMember(Name = "removed")]
        public bool Removed { get; set; }

        /// <summary>
        /// Non-nullable, so input that leaves it out deserializes to DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember(Name = "created")]
        public DateTime Created { get; set; }

        [DataMember(Name = "modified")]
        public DateTime Modified { get; set; }

    }


    /// <summary>
    /// Single-language item with explicit JSON names; Expires, Start and Priority are nullable and
    /// stay null when absent.
    /// </summary>
    [DataContract]
    public class ServiceInformationV5
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "text")]
        [JsonPropertyName("text")]
        public string Text { get; set; }

        [DataMember(Name = "expires")]
        [JsonPropertyName("expires")]
        public DateTime? Expires { get; set; }

        [DataMember(Name = "start")]
        [JsonPropertyName("start")]
        public DateTime? Start { get; set; }


        [DataMember(Name = "priority")]
        [JsonPropertyName("priority")]
        public int? Priority { get; set; }

        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; }


        [DataMember(Name = "link")]
        [JsonPropertyName("link")]
        public string Link { get; set; }

        [DataMember(Name = "linkText")]
        [JsonPropertyName("linkText")]
        public string LinkText { get; set; }

    }

    /// <summary>
    /// Superset of the V4 full item: adds Expires, Priority, and Swedish and English titles and
    /// link texts, sharing one Link.
    /// </summary>
    public class ServiceInformationV5FullItem
    {

        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "textSv")]
        public string TextSv { get; set; }

        [DataMember(Name = "textEn")]
        public string TextEn { get; set; }

        [DataMember(Name = "minBuild")]
        public int? MinBuild { get; set; }

        [DataMember(Name = "maxBuild")]
        public int? MaxBuild { get; set; }

        [DataMember(Name = "start")]
        public DateTime? Start { get; set; }

        [DataMember(Name = "stop")]
        public DateTime? Stop { get; set; }

        [DataMember(Name = "expires")]
        public DateTime? Expires { get; set; }

        [DataMember(Name = "platform")]
        public string Platform { get; set; }

        /// <summary>
        /// Plain bool, so it reads as false when absent.
        /// </summary>
        [DataMember(Name = "removed")]
        public bool Removed { get; set; }

        [DataMember(Name = "created")]
        public DateTime Created { get; set; }

        [DataMember(Name = "modified")]
        public DateTime Modified { get; set; }

        [DataMember(Name = "priority")]
        public int? Priority { get; set; }

        [DataMember(Name = "titleSv")]
        public string TitleSv { get; set; }

        [DataMember(Name = "titleEn")]
        public string TitleEn { get; set; }

        [DataMember(Name = "link")]
        public string Link { get; set; }

        [DataMember(Name = "linkTextSv")]
        public string LinkTextSv { get; set; }

        [DataMember(Name = "linkTextEn")]
        public string LinkTextEn { get; set; }
    }
}
