/*
 * SQLite row linking a disturbance subscription to one line, identified by number and shown as
 * name followed by description.
 */
using System;

namespace PELVARA.App.Portable.Business.Entities
{
    public class DisturbanceSubscriptionLine
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        public int DisturbanceSubscriptionId { get; set; }

        [Obsolete("User LineNo instead")]
        public string LineId { get; set; }

        public int LineNo { get; set; }

        public string LineName { get; set; }

        public string LineDescription { get; set; }

        /// <summary>
        /// A null name or description joins as empty text.
        /// </summary>
        public override string ToString() => LineName + " " + LineDescription;
    }
}
