/*
 * SQLite row linking a disturbance subscription to one weekday, with an auto-incremented key.
 */
using System;
namespace PELVARA.App.Portable.Business.Entities
{
    public class DisturbanceSubscriptionDay
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        public int DisturbanceSubscriptionId { get; set; }

        public DayOfWeek DayOfWeek { get; set; }
    }
}
