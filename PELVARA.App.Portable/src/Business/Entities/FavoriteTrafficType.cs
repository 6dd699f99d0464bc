/*
 * SQLite row tying one traffic type id to a favorite, with an auto-incremented key.
 */
namespace PELVARA.App.Portable.Business.Entities
{
    public class FavoriteTrafficType
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public int FavoriteId { get; set; }
        public int TrafficTypeId { get; set; }

    }
}
