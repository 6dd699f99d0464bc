/*
 * Link attached to a deviation, stored as its own SQLite row with an auto-incremented key and a
 * DeviationId column pointing at its parent.
 */
using PELVARA.Api.DTO.Deviation;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    public class DeviationLink
    {
        [PrimaryKey, AutoIncrement] public int Id { get; set; }
        public int DeviationId { get; set; }
        public string Url { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// (internal use only) Konvertera DeviationLinkJson till DeviationLink
        /// </summary>
        /// <param name="json"></param>
        public static explicit operator DeviationLink(DeviationLinkJson json)
        {
            // Only Url and Name are copied. Id stays 0 for SQLite to assign on insert, and
            // DeviationId stays 0 because the DTO carries no parent id.
            if (json == null) return null;
            return new DeviationLink
            {
                Url = json.Url,
                Name = json.Name
            };
        }
    }
}
