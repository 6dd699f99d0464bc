/*
 * Line affected by a deviation scope, stored in SQLite under its own auto-incremented key and
 * linked to its scope by DeviationScopeId.
 */
using PELVARA.Api.DTO.Deviation;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    public class DeviationScopeLine
    {
        [PrimaryKey, AutoIncrement] public int Id { get; set; }
        public int DeviationScopeId { get; set; }
        public int LineNo { get; set; }
        public int? JourneyDirection { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// TrafficType is not persisted, so a row read back from the database holds the enum's
        /// default value here.
        /// </summary>
        [Ignore] public TrafficType TrafficType { get; set; }

        /// <summary>
        /// (internal use only) Konvertera DeviationScopeLineJson till DeviationScopeLine
        /// </summary>
        /// <param name="json"></param>
        public static explicit operator DeviationScopeLine(DeviationScopeLineJsonV2 json)
        {
            // JourneyDirection stays nullable as on the DTO. TrafficType is cast from the DTO
            // value to the app's TrafficType enum. Id and DeviationScopeId are left at 0.
            if (json == null) return null;
            return new DeviationScopeLine
            {
                LineNo = json.LineNo,
                JourneyDirection = json.JourneyDirection,
                Name = json.Name,
                Description = json.Description,
                TrafficType = (TrafficType)json.TrafficType
            };
        }
    }
}
