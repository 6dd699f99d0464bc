/*
 * Describes how one presentation part looks: an operator name, background and text colours held as
 * strings, and optional text.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketPresentationInfo
    {
        [DataMember(Name = "operator")]
        [JsonPropertyName("operator")]
        public string Operator { get; set; } = null!;
        
        /// <summary>
        /// The wire keys drop the RGB suffix of the property names. The colour strings are passed
        /// through as given, with no format check in this class.
        /// </summary>
        [DataMember(Name = "backgroundColor")]
        [JsonPropertyName("backgroundColor")]
        public string BackgroundColorRGB { get; set; } = null!;

        [DataMember(Name = "textColor")]
        [JsonPropertyName("textColor")]
        public string TextColorRGB { get; set; } = null!;

        [DataMember(Name = "text")]
        [JsonPropertyName("text")]
        public string? Text { get; set; }
    }
}
