using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Helpers;

public interface ILineHelper
{
    /// <summary>
    /// Gets all lines in the system.
    /// </summary>
    /// <returns>collection of TrafficLine</returns>
    Task<List<TrafficLine>> GetAllTrafficLinesAsync();
    /// <summary>
    /// A line is identified by its number together with a route link key; the result may be null.
    /// </summary>
    Task<TrafficLine?> GetTrafficLineAsync(int lineNo, string routeLinkKey);
}
