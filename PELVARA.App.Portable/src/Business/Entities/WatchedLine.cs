using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A line, in one direction, that a line watcher follows for deviations. Stored as one row
    /// per line, linked to its watcher through FavoriteLineWatcherId.
    /// </summary>
    public class WatchedLine
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Indexed]
        public int FavoriteLineWatcherId { get; set; }

        public int LineNumber { get; set; }
        public int? JourneyDirection { get; set; }
    }
}
