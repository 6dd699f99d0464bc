/*
 * Request naming the language whose localized strings are wanted, as a single unvalidated
 * languageCode string.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Localization
{
    [DataContract]
    public class GetLocalizedStringsRequest
    {
        [DataMember(Name = "languageCode")]
        [JsonPropertyName("languageCode")]
        public string LanguageCode { get; set; }
    }
}
