namespace PELVARA.App.Portable.Business.Entities;

public class DateTimeRange
{
        public System.DateTime Start { get; set; }
        public System.DateTime End { get; set; }

        /// <summary>
        /// Returnerar true om this intervall överlappar med intervallet test
        /// </summary>
        /// <param name="test"></param>
        /// <returns></returns>
        public bool Intersects(DateTimeRange test)
        {
            // Ranges only meet when one starts strictly before the other ends, so touching ranges
            // do not intersect: 08:00–10:00 and 10:00–12:00 give false.
            if (this.Start > this.End || test.Start > test.End) return false; //felvända intervall
            // A zero-length range never intersects anything, even a range that contains its
            // instant.
            if (this.Start == this.End || test.Start == test.End) return false; //tomma intervall
            // Equal starts or equal ends mean overlap once both ranges are known to be non-empty
            // and well ordered.
            if (this.Start == test.Start || this.End == test.End) return true;

            if (this.Start < test.Start)
            {
                if (this.End > test.Start & this.End < test.End) return true;
                if (this.End > test.End) return true;
            }
            else
            {
                // test start är lägre
                if (test.End > this.Start & test.End < this.End) return true;
                if (test.End > this.End) return true;
            }

            return false;
        }
}
