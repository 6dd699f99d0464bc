/*
 * Decides which deviations concern a disturbance subscription, which is a daily time window plus
 * sets of weekdays and lines, and caches the ones that match. Days and Lines are marked [Ignore],
 * so the SQLite table holds only the scalar fields and those lists must be loaded and saved
 * separately. AddAffectingDeviations runs each deviation through
 * IsSubscriptionAffectedByDisturbance, which first matches scope lines against subscribed lines
 * and then tests the time window on each subscribed weekday in the coming seven days. The display
 * helpers and the nested comparers read the days in Monday-to-Sunday order, with Sunday sorted
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// Represents a subscription to disturbances/deviations.  
    /// </summary>
    public class DisturbanceSubscription
    {
        /// <summary>
        /// Starts all three ignored lists empty, so the day, line and matching methods can
        /// enumerate them on a new instance without null checks.
        /// </summary>
        public DisturbanceSubscription()
        {
            Days = new List<DisturbanceSubscriptionDay>();
            Lines = new List<DisturbanceSubscriptionLine>();
            ActiveDisturbances = new List<Deviation>();
        }

        /// <summary>
        /// Database id
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Whether to notify for disturbances for this subscription
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Disturbance start time
        /// </summary>
        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// Disturbance end time
        /// </summary>
        public TimeSpan EndTime { get; set; }      

        /// <summary>
        /// Subscription for days for notification(s) of disturbances
        /// </summary>
        [Ignore]
        public List<DisturbanceSubscriptionDay> Days { get; set; }

        /// <summary>
        /// Subscription for line numbers for notification(s) of disturbances
        /// </summary>
        [Ignore]
        public List<DisturbanceSubscriptionLine> Lines { get; set; }

        /// <summary>
        /// Cached list of disturbances affecting the subscription
        /// </summary>
        [Ignore]
        public List<Deviation> ActiveDisturbances { get; set; }

        /// <summary>
        /// Keeps at most one entry per weekday when used alone: activating a day that is already
        /// present, or deactivating one that is absent, changes nothing. A new entry takes whatever
        /// Id holds at that moment, which is 0 until the subscription has been stored.
        /// </summary>
        public void SetSubscribedDay(DayOfWeek dayOfWeek, bool active)
        {
            var existingSubscribedDay = Days.FirstOrDefault(d => d.DayOfWeek == dayOfWeek);

            if (existingSubscribedDay != null)
            {
                //Only remove to be safe
                if (!active)
                    Days.Remove(existingSubscribedDay);
            }
            else
            {
                //Only add to be safe

                if (active)
                {
                    Days.Add(new DisturbanceSubscriptionDay()
                    {
                        DayOfWeek = dayOfWeek, DisturbanceSubscriptionId = Id
                    });
                }
            }
        }

        /// <summary>
        /// True when any entry in Days has this weekday, so duplicate entries make no difference.
        /// </summary>
        public bool IsSubscribedToDay(DayOfWeek dayOfWeek)
        {
            var subscribedDay = Days.FirstOrDefault(d => d.DayOfWeek == dayOfWeek);

            if (subscribedDay != null)
                return true;

            return false;
        }

        /// <summary>
        /// Tests Monday through Sunday in turn and returns the first hit. With no subscribed days
        /// it also returns Monday, so such a subscription sorts like one whose first day is Monday.
        /// </summary>
        public DayOfWeek FirstSubscribedDayInWeek()
        {
            if (IsSubscribedToDay(DayOfWeek.Monday))
                return DayOfWeek.Monday;

            if (IsSubscribedToDay(DayOfWeek.Tuesday))
                return DayOfWeek.Tuesday;

            if (IsSubscribedToDay(DayOfWeek.Wednesday))
                return DayOfWeek.Wednesday;

            if (IsSubscribedToDay(DayOfWeek.Thursday))
                return DayOfWeek.Thursday;

            if (IsSubscribedToDay(DayOfWeek.Friday))
                return DayOfWeek.Friday;

            if (IsSubscribedToDay(DayOfWeek.Saturday))
                return DayOfWeek.Saturday;

            if (IsSubscribedToDay(DayOfWeek.Sunday))
                return DayOfWeek.Sunday;

            return DayOfWeek.Monday;
        }

        /// <summary>
        /// The output follows weekday order whatever the order of Days. With Monday, Wednesday and
        /// Sunday subscribed, it returns the three localized names joined by ", ". With no days it
        /// returns an empty string.
        /// </summary>
        public string SubscribedDaysForDisplay(bool fullWeekDayName = false)
        {
            string days = "";

            days += AppendSubscribedDay(days, DayOfWeek.Monday,fullWeekDayName);
            days += AppendSubscribedDay(days, DayOfWeek.Tuesday,fullWeekDayName);
            days += AppendSubscribedDay(days, DayOfWeek.Wednesday,fullWeekDayName);
            days += AppendSubscribedDay(days, DayOfWeek.Thursday,fullWeekDayName);
            days += AppendSubscribedDay(days, DayOfWeek.Friday,fullWeekDayName);
            days += AppendSubscribedDay(days, DayOfWeek.Saturday,fullWeekDayName);
            days += AppendSubscribedDay(days, DayOfWeek.Sunday,fullWeekDayName);

            return days;
        }

        /// <summary>
        /// Returns only the fragment for one day, and the caller does the appending. days is read
        /// just to decide whether a leading ", " is needed, and an unsubscribed day adds nothing.
        /// </summary>
        private string AppendSubscribedDay(string days, DayOfWeek dayOfWeek, bool fullWeekDayName = false)
        {
            string returnDays = "";
            if (IsSubscribedToDay(dayOfWeek))
            {
                if (!String.IsNullOrEmpty(days))
                {
                    returnDays += ", ";
                }

                if (fullWeekDayName)
                {
                    returnDays += dayOfWeek.ToLocalString();
                }
                else
                {
                    returnDays += dayOfWeek.ToLocalShortString();
                }
            }

            return returnDays;
        }

        /// <summary>
        /// The first line follows the shared label after a space and the rest follow after commas,
        /// in stored order, using each line's ToString. With no lines only the label is returned.
        /// </summary>
        public string SubscribedLinesForDisplay()
        {
            string result = Strings.SharedLineLabel;

            for (int i = 0; i < Lines.Count; i++)
            {
                DisturbanceSubscriptionLine line = Lines[i];
                if (i == 0)
                {
                    result = result + " " +line.ToString();
                }
                else
                {
                    result = result + ", " + line.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// A deviation counts only if some scope lists a line whose LineNo equals a subscribed
        /// LineNo. Each such scope's range is then tested against the subscription window on every
        /// date in the next seven days, counted from the adjusted current UTC time, that falls on a
        /// subscribed weekday. It returns true on the first overlap and false when there are no
        /// subscribed days.
        /// </summary>
        public bool IsSubscriptionAffectedByDisturbance(Deviation disturbance)
        {
            var affectingScopes = (from s in disturbance.Scopes
                where s.Lines.Any(l => Lines.Any(sl => sl.LineNo.Equals(l.LineNo))) select s).ToList();

            foreach (var scope in affectingScopes)
            {
                var disturbanceDateTimeRange = new DateTimeRange
                {
                    Start = scope.FromDateTime,
                    End = scope.ToDateTime,
                };


                // Example: with Tuesday subscribed and the adjusted now on a Friday, i = 4 lands
                // on Tuesday, and that date is combined with StartTime and EndTime to form the
                // window.
                foreach (var subscribedDay in Days)
                {
                    //Check one week "forward" if the subscribed day intersects the disturbance range
                    for(int i = 0; i <7;i++)
                    {
                        DateTime today = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.AddDays(i);

                        if (today.DayOfWeek == subscribedDay.DayOfWeek)
                        {
                            // Only the date part of today is kept. The built values have no
                            // DateTimeKind, so ToUniversalTime treats them as device local time
                            // before converting to UTC, and any fractional seconds of StartTime
                            // and EndTime are dropped.
                            var subscribtionDateRange = new DateTimeRange()
                            {
                                Start = new DateTime(today.Year,today.Month,today.Day,StartTime.Hours,StartTime.Minutes,StartTime.Seconds).ToUniversalTime(),                              
                                End = new DateTime(today.Year,today.Month,today.Day,EndTime.Hours,EndTime.Minutes,EndTime.Seconds).ToUniversalTime()
                            };

                            if (disturbanceDateTimeRange.Intersects(subscribtionDateRange))
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Appends matches to ActiveDisturbances without clearing it first or checking for repeats,
        /// so passing the same deviations again adds them again. The developer entry is considered
        /// after the loop.
        /// </summary>
        public void AddAffectingDeviations(List<Deviation> disturbances)
        {
            foreach (var disturbance in disturbances)
            {
                AddAffectingDeviation(disturbance);
            }

            AddAffectingEasterEgg();
        }

        /*This is intentional.
         * A developer "easter egg" for testing hash values for notification history items.
         * It is enabled by a subscription with start time 13:37 and end time 13:37, which makes
         * this private method add a fake deviation (id 1337) covering all subscribed lines.
         */
        private void AddAffectingEasterEgg()
        {
            try
            {
                // Only hours and minutes are compared, so any seconds on either time still trigger
                // the entry.
                if (StartTime.Hours == 13 && StartTime.Minutes == 37 && EndTime.Hours == 13 &&
                    EndTime.Minutes == 37)
                {
                    // The entry skips the line and time matching, and its single scope spans
                    // DateTime.MinValue to MaxValue with every subscribed line.
                    ActiveDisturbances.Add(new Deviation()
                    {
                        Id = 1337,
                        Scopes = new List<DeviationScope>()
                        {
                            new DeviationScope()
                            {
                                FromDateTime = DateTime.MinValue,
                                ToDateTime = DateTime.MaxValue,
                                Lines = Lines.Select(l => new DeviationScopeLine()
                                {
                                    LineNo = l.LineNo,
                                    Name = l.LineName
                                }).ToList()
                            }
                        },
                        Version = 1,
                        Title = Lines.Aggregate("Linje ",
                            (current, zone) => current + zone + ", ") + " är påverkas av kottkrig!",
                        Text = "LYSTRING! Just nu pågår det ett internationellt kottkrig där linje " + Lines
                            .Aggregate("",
                                (current, line) => !string.IsNullOrEmpty(current)
                                    ? current + ", " + line.LineName
                                    : current + line) +
                               " är särkilt påverkad. Håll huvudet lågt och se upp för flygande kottar. Trevlig resa!",
                    });
                }
            }
            catch (Exception exception)
            {
                // log, just in case.
                AnalyticsHelper.Instance.SendException(typeof(DisturbanceSubscription), "EasterEgg failed!",
                    exception);
            }
        }

        /// <summary>
        /// Same test as the batch path, but the developer entry is never added here.
        /// </summary>
        public void AddAffectingDeviation(Deviation disturbance)
        {
            if (IsSubscriptionAffectedByDisturbance(disturbance))
            {
                ActiveDisturbances.Add(disturbance);
            }
        }

        /// <summary>
        /// Comparer for comparing and sorting disturbance subscriptions
        /// </summary>
        public class DistubanceSubscriptionComparer : IComparer<DisturbanceSubscription>
        {
            /// <summary>
            /// Orders by the earliest subscribed weekday with Sunday last, then by StartTime, then
            /// by EndTime. Example: Monday 08:00 sorts before Tuesday 07:00, and two Monday 08:00
            /// subscriptions are ordered by their end times.
            /// </summary>
            public int Compare(DisturbanceSubscription x, DisturbanceSubscription y)
            {
                if (x.FirstSubscribedDayInWeek() != y.FirstSubscribedDayInWeek())
                {                 
                    //Use swedish "until sunday" comparer
                    return new SwedishDayComparer().Compare(x.FirstSubscribedDayInWeek(), y.FirstSubscribedDayInWeek());
                }

                if (x.StartTime.Ticks != y.StartTime.Ticks)
                {
                    return x.StartTime.CompareTo(y.StartTime);
                }

                return x.EndTime.CompareTo(y.EndTime);
            }
        }

        /// <summary>
        /// Comparer for comparing and sorting week days following swedish standards
        /// </summary>
        public class SwedishDayComparer : IComparer<DayOfWeek>
        {
            /// <summary>
            /// Sunday goes after every other day. The remaining days compare by enum value, Monday
            /// 1 to Saturday 6, so the result is their difference rather than just -1 or 1.
            /// Example: Tuesday against Friday gives 2 - 5 = -3, and Sunday against Monday gives 1.
            /// </summary>
            public int Compare(DayOfWeek x, DayOfWeek y)
            {
                if (x != y)
                {
                    if (x == DayOfWeek.Sunday) //Sunday should be last => equal 1 here
                    {
                        return 1;
                    }
                    else if (y == DayOfWeek.Sunday)
                    {
                        return -1;
                    }
                    else
                    {
                        return (int) x - (int) y;
                    }
                }

                return 0;
            }
        }
    }
}
