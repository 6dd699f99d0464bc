/*
 * Stop affected by a deviation scope, stored in SQLite with its own auto-incremented key and
 * linked to its scope by DeviationScopeId.
 */
using PELVARA.Api.DTO.Deviation;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    public class DeviationScopeStop
    {
        [PrimaryKey, AutoIncrement] public int Id { get; set; }
        public int DeviationScopeId { get; set; }
        public int StopPointId { get; set; }
        public string Name { get; set; }
        public string Area { get; set; }

        /// <summary>
        /// (internal use only) Konvertera DeviationScopeStopJson till DeviationScopeStop
        /// </summary>
        /// <param name="json"></param>
        public static explicit operator DeviationScopeStop(DeviationScopeStopJson json)
        {
            // The DTO's Id becomes StopPointId, which keeps the stop's identity separate from the
            // row key SQLite assigns.
            if (json == null) return null;
            return new DeviationScopeStop
            {
                StopPointId = json.Id,
                Name = json.Name,
                Area = json.Area
            };
        }
    }
}
