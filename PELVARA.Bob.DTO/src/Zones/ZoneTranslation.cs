/*
 * Maps an external id to a zone id, matching either by regular expression or by case-insensitive
 * equality, depending on IsRegex.
 */
using System;
using System.Text.RegularExpressions;

namespace PELVARA.Bob.DTO.Zones
{
    public class ZoneTranslation
    {
        public string ExternalId { get; set; }
        public int ZoneId { get; set; }
        public bool PriceTranslation { get; set; }
        public bool LocationTranslation { get; set; }
        public bool IsRegex { get; set; }
        public string Flag { get; set; }
        public bool IsMatch(string externalId)
        {
            if(IsRegex)
            {
                // ExternalId serves as an unanchored pattern here, so "A1" also matches "XA12"; a
                // null externalId throws in both branches.
                return Regex.IsMatch(externalId, ExternalId);
            }
            return externalId.Equals(ExternalId, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
