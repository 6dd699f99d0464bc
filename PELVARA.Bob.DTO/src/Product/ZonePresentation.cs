/*
 * Describes how a zone is shown: network, code, display name and two color strings. As a struct it
 * is copied on assignment, and its equality ignores the name and colors.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public struct ZonePresentation : IEquatable<ZonePresentation>
    {
        [DataMember(Name = "network")]
        [JsonPropertyName("network")]
        public string Network { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }
        
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [DataMember(Name = "backgroundColor")]
        [JsonPropertyName("backgroundColor")]
        public string BackgroundColorRGB { get; set; }
        
        [DataMember(Name = "textColor")]
        [JsonPropertyName("textColor")]
        public string TextColorRGB { get; set; }

        /// <summary>
        /// Compares Network and Code case-insensitively through ToLower, so network N1 with code A1
        /// equals network n1 with code a1 even when their names differ.
        /// </summary>
        public bool Equals(ZonePresentation other)
        {
           return Network.ToLower().Equals(other.Network.ToLower()) && Code.ToLower().Equals(other.Code.ToLower());
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
