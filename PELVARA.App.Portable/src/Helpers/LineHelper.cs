using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Lines with their route: all lines, or one variant of a line for drawing it on the map.
    /// </summary>
    public class LineHelper : ILineHelper
    {
        private static LineHelper _instance;
        public static LineHelper Instance
        {
            get { return _instance ?? (_instance = new LineHelper()); }
        }

        private LineHelper()
        {
        }

        public async Task<List<TrafficLine>> GetAllTrafficLinesAsync()
        {
            var lines = await LineOperations.GetAllLinesAsync().ConfigureAwait(false);
            return lines.Select(l => (TrafficLine)l).ToList();
        }

        /// <summary>
        /// The variant of the line that the route link runs on; null when the backend has none.
        /// </summary>
        public async Task<TrafficLine?> GetTrafficLineAsync(int lineNo, string routeLinkKey)
        {
            var line = await LineOperations.GetTrafficLineAsync(lineNo, System.Uri.EscapeDataString(routeLinkKey ?? string.Empty)).ConfigureAwait(false);
            return line == null ? null : (TrafficLine)line;
        }
    }
}
