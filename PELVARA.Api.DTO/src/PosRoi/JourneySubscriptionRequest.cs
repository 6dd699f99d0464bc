/*
 * Subscribes one user to a list of journeys, each named by a line number and journey number pair.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.PosRoi
{
    [DataContract]
    public class JourneySubscriptionRequest
    {
        /// <summary>
        /// RegularExpressionAttribute requires the match to cover the whole value, so the id must
        /// be exactly 32 lowercase letters or digits.
        /// </summary>
        [Required]
        [RegularExpression(@"[a-z0-9]{32}$")]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public string UserId { get; set; }

        [Required] 
        [DataMember(Name= "journeys")]
        [JsonPropertyName("journeys")]
        public List<JourneySubscriptionIdentifier> Journeys { get; set; }
    }

    [DataContract]
    public class JourneySubscriptionIdentifier
    {
        /// <summary>
        /// Both numbers are ints, so Required cannot detect an omitted value; it arrives as 0.
        /// </summary>
        [Required] 
        [DataMember(Name = "lineNo")]
        [JsonPropertyName("lineNo")]
        public int LineNo { get; set; }
        [Required] 
        [DataMember(Name = "journeyNo")]
        [JsonPropertyName("journeyNo")]
        public int JourneyNo { get; set; }
    }
}
