/*
 * Identifies a journey by line and journey number for the SignalR API, with data-annotation ranges
 * for validation and camelCase wire names. It can build an all-digit id string from a prefix and
 * the zero-padded numbers. It also converts to and from the obsolete LineJourney, which keeps the
 * journey number as a string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace PELVARA.PosRoi.DTO.SignalR
{
    [DataContract]
    public class JourneyIdentifier
    {
        /// <summary>
        /// Line number.
        /// </summary>
        [Required]
        [Range(1, 9999)]
        [DataMember(Name = "lineNo")]
        [JsonPropertyName("lineNo")]
        public int LineNo { get; set; }

        /// <summary>
        /// Journey number, at most 5 digits.
        /// </summary>
        [Required]
        [Range(1, 99999)]
        [DataMember(Name = "journeyNo")]
        [JsonPropertyName("journeyNo")]
        public int JourneyNo { get; set; }

        public bool TryConvertToJourneyGid(string prefix, out string gid)
        {
            // For example, prefix "1234567", LineNo 12 and JourneyNo 345 give "1234567" + "0012" +
            // "00345" = "1234567001200345".
            gid = $"{prefix}{LineNo:D4}{JourneyNo:d5}";

            // Only the last 16 characters have to be digits, so a 7-digit prefix with in-range
            // numbers passes. A shorter prefix, a null prefix or a minus sign from a negative
            // number fails, and gid is set either way.
            return Regex.IsMatch(gid, @"[\d]{16}$");
        }

        /// <summary>
        /// The journey number becomes its decimal string, for example 345 becomes "345" with no
        /// zero padding.
        /// </summary>
        public static explicit operator LineJourney(JourneyIdentifier identifier)
        {
            return new LineJourney
            {
                LineNumber = identifier.LineNo,
                JourneyNo = identifier.JourneyNo.ToString(),
            };
        }
    }

    [DataContract]
    [Obsolete("Replaced by UL.PosRoi.DTO.SignalR.JourneyIdentifier")]
    public class LineJourney
    {
        [DataMember(Name = "lineNumber")]
        [JsonPropertyName("lineNumber")]
        public int LineNumber { get; set; }

        [DataMember(Name = "journeyNo")]
        [JsonPropertyName("journeyNo")]
        public string JourneyNo { get; set; }

        /// <summary>
        /// int.Parse throws when JourneyNo is null, not numeric or outside the int range.
        /// </summary>
        public static explicit operator JourneyIdentifier(LineJourney lineJourney)
        {
            return new JourneyIdentifier
            {
                LineNo = lineJourney.LineNumber,
                JourneyNo = int.Parse(lineJourney.JourneyNo),
            };
        }
    }
}
