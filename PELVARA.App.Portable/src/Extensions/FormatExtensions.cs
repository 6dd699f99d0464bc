using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using PELVARA.Api.DTO;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Extensions
{
    /// <summary>
    /// Dates and times as the app shows and sends them. Times are kept in UTC and shown in the
    /// device's local time.
    /// </summary>
    public static class DateTimeExtensions
    {
        private static DateTime AsUtc(DateTime dateTime) =>
            dateTime.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dateTime, DateTimeKind.Utc) : dateTime.ToUniversalTime();

        private static DateTime AsLocal(DateTime dateTime) => AsUtc(dateTime).ToLocalTime();

        /// <summary>
        /// ISO 8601 in UTC, for example 2026-12-13T11:24:00Z.
        /// </summary>
        public static string ToUtcString(this DateTime dateTime) =>
            AsUtc(dateTime).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long ToUnixTimestamp(this DateTime dateTime) => new DateTimeOffset(AsUtc(dateTime)).ToUnixTimeSeconds();

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long ToTotalMilliSeconds(this DateTime dateTime) => new DateTimeOffset(AsUtc(dateTime)).ToUnixTimeMilliseconds();

        /// <summary>
        /// The local midnight that starts the given moment's day, in UTC.
        /// </summary>
        public static DateTime LocalMidnightAsUtcDate(this DateTime dateTime) =>
            TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(AsLocal(dateTime).Date, DateTimeKind.Local));

        /// <summary>
        /// Adds minutes on Swedish local time (so a day keeps its length over a clock change) and
        /// gives the result in UTC.
        /// </summary>
        public static DateTime AddMinutesInSwedenUTC(this DateTime dateTime, int minutes)
        {
            var sweden = SwedishTimeZone();
            var local = TimeZoneInfo.ConvertTimeFromUtc(AsUtc(dateTime), sweden).AddMinutes(minutes);
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(local, DateTimeKind.Unspecified), sweden);
        }

        private static TimeZoneInfo SwedishTimeZone()
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Europe/Stockholm");
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.Local;
            }
        }

        /// <summary>
        /// The start of the validity unit the moment falls in: its local day, hour, minute or second.
        /// </summary>
        public static DateTime WithStartMode(this DateTime dateTime, ActivationStartMode startMode)
        {
            var utc = AsUtc(dateTime);
            return startMode switch
            {
                ActivationStartMode.Day => utc.LocalMidnightAsUtcDate(),
                ActivationStartMode.Hour => new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, 0, 0, DateTimeKind.Utc),
                ActivationStartMode.Minute => new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, 0, DateTimeKind.Utc),
                _ => new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, DateTimeKind.Utc),
            };
        }

        /// <summary>
        /// "Now" when the departure is less than a minute away (or passed), "{n} min" within the
        /// hour, else the local time.
        /// </summary>
        public static string ToDepartureCountdown(this DateTime departure)
        {
            var minutes = (int)Math.Floor((AsUtc(departure) - AsUtc(TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)).TotalMinutes);
            if (minutes < 1) return Strings.SharedNowText;
            if (minutes < 60) return string.Format(Strings.TimeUnitMinutes, minutes);
            return departure.ToLocalTimeFormat();
        }

        public static string ToLocalTimeFormat(this DateTime dateTime) => AsLocal(dateTime).ToString("HH:mm", CultureInfo.CurrentCulture);

        public static string ToLocalDateFormat(this DateTime dateTime) => AsLocal(dateTime).ToString("yyyy-MM-dd", CultureInfo.CurrentCulture);

        public static string ToLocalDateTimeFormat(this DateTime dateTime) => AsLocal(dateTime).ToString("yyyy-MM-dd HH:mm", CultureInfo.CurrentCulture);

        public static string ToLocalShortDateFormat(this DateTime dateTime) => AsLocal(dateTime).ToString("d MMM", CultureInfo.CurrentCulture);

        public static string ToLocalShortMonthDateFormat(this DateTime dateTime) => AsLocal(dateTime).ToString("d MMM HH:mm", CultureInfo.CurrentCulture);

        public static string ToLocalDateWithTime(this DateTime dateTime) => AsLocal(dateTime).ToString("d MMMM HH:mm", CultureInfo.CurrentCulture);

        public static string ToSwedishDateTimeLongFormat(this DateTime dateTime) =>
            TimeZoneInfo.ConvertTimeFromUtc(AsUtc(dateTime), SwedishTimeZone()).ToString("d MMMM yyyy HH:mm", CultureInfo.GetCultureInfo("sv-SE"));

        /// <summary>
        /// "Today", "Tomorrow" or the local date.
        /// </summary>
        public static string ToTodayTomorrowOrDateString(this DateTime dateTime)
        {
            var day = AsLocal(dateTime).Date;
            var today = AsLocal(TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).Date;
            if (day == today) return Strings.TimeToday;
            if (day == today.AddDays(1)) return Strings.TimeTomorrow;
            return dateTime.ToLocalShortDateFormat();
        }
    }

    /// <summary>
    /// Time spans as durations or as UTC times of day.
    /// </summary>
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// A UTC time of day on the given day (today when none is given), as local time.
        /// </summary>
        public static DateTime ToLocalTime(this TimeSpan utcTimeOfDay, DateTime? day = null)
        {
            var date = (day ?? TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).Date;
            return DateTime.SpecifyKind(date + utcTimeOfDay, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// A wait as "{m} min" or, from an hour on, "{h} h {m} min".
        /// </summary>
        public static string ToShortTimeFormat(this TimeSpan timeSpan)
        {
            var minutes = (int)Math.Ceiling(timeSpan.TotalMinutes);
            return minutes < 60
                ? string.Format(Strings.TimeUnitMinutes, minutes)
                : $"{string.Format(Strings.TimeUnitHours, minutes / 60)} {string.Format(Strings.TimeUnitMinutes, minutes % 60)}";
        }

        /// <summary>
        /// A favourite's next departure: "Now", "{n} min" within the hour, else its local time.
        /// </summary>
        public static string ToFavoriteSideDisplay(this TimeSpan untilDeparture, DateTime departure)
        {
            if (untilDeparture.TotalMinutes < 1) return Strings.SharedNowText;
            if (untilDeparture.TotalMinutes < 60) return string.Format(Strings.TimeUnitMinutes, (int)untilDeparture.TotalMinutes);
            return departure.ToLocalTimeFormat();
        }

        /// <summary>
        /// A UTC time of day as today's local time, "HH:mm".
        /// </summary>
        public static string ToLocalShortString(this TimeSpan utcTimeOfDay) => utcTimeOfDay.ToLocalTime().ToString("HH:mm", CultureInfo.CurrentCulture);

        /// <summary>
        /// "{n} min" below two hours, else "{n} h".
        /// </summary>
        public static string ToLongMinOrHours(this TimeSpan timeSpan) =>
            timeSpan.TotalMinutes < 120
                ? string.Format(Strings.TimeUnitMinutes, (int)timeSpan.TotalMinutes)
                : string.Format(Strings.TimeUnitHours, (int)timeSpan.TotalHours);
    }

    public static class DayOfWeekExtensions
    {
        public static string ToLocalString(this DayOfWeek day) => CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(day);

        public static string ToLocalShortString(this DayOfWeek day) => CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(day);
    }

    /// <summary>
    /// Numbers of seconds, minutes and minor currency units as text.
    /// </summary>
    public static class NumberExtensions
    {
        public static double MinutesToMilliseconds(this int minutes) => TimeSpan.FromMinutes(minutes).TotalMilliseconds;

        public static string ToInvariantCultureString(this double value) => value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Whole days, rounded up: "{n} days".
        /// </summary>
        public static string SecondsToDays(this double seconds) => string.Format(Strings.TimeUnitDays, (int)Math.Ceiling(seconds / 86400));

        /// <summary>
        /// Days from one day on, else hours from one hour on, else minutes.
        /// </summary>
        public static string SecondsToDaysOrHoursOrMinutes(this double seconds)
        {
            var span = TimeSpan.FromSeconds(seconds);
            if (span.TotalDays >= 1) return string.Format(Strings.TimeUnitDays, (int)span.TotalDays);
            if (span.TotalHours >= 1) return string.Format(Strings.TimeUnitHours, (int)span.TotalHours);
            return string.Format(Strings.TimeUnitMinutes, (int)span.TotalMinutes);
        }

        public static string SecondsToDaysOrHoursOrMinutes(this int seconds) => ((double)seconds).SecondsToDaysOrHoursOrMinutes();

        /// <summary>
        /// Hours from one hour on, else minutes.
        /// </summary>
        public static string SecondsToHoursOrMinutes(this double seconds)
        {
            var span = TimeSpan.FromSeconds(seconds);
            return span.TotalHours >= 1
                ? string.Format(Strings.TimeUnitHours, (int)span.TotalHours)
                : string.Format(Strings.TimeUnitMinutes, (int)span.TotalMinutes);
        }

        /// <summary>
        /// A countdown as "HH:mm".
        /// </summary>
        public static string SecondsToHoursMinutesAsTimeStamp(this double seconds)
        {
            var span = TimeSpan.FromSeconds(Math.Max(0, seconds));
            return $"{(int)span.TotalHours:00}:{span.Minutes:00}";
        }

        /// <summary>
        /// A ticket's validity: days or hours or minutes; nothing left gives "0 min".
        /// </summary>
        public static string ToFormattedValidity(this double seconds) => Math.Max(0, seconds).SecondsToDaysOrHoursOrMinutes();

        public static string ToFormattedValidity(this int seconds) => ((double)seconds).ToFormattedValidity();

        /// <summary>
        /// An amount in minor units (öre) as a price, for example "149,50 kr". Without decimals
        /// the amount is rounded to whole units; a non-breaking space keeps number and currency
        /// on one line.
        /// </summary>
        public static string ToDisplayPriceWithCurrency(this int amount100, bool showDecimals = true, bool nonBreakingSpace = true)
        {
            var amount = amount100 / 100m;
            var number = showDecimals && amount100 % 100 != 0
                ? amount.ToString("0.00", CultureInfo.CurrentCulture)
                : Math.Round(amount, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.CurrentCulture);
            var price = string.Format(Strings.CurrencyFormat, number);
            return nonBreakingSpace ? price.Replace(' ', '\u00A0') : price;
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Spaces and hyphens become their non-breaking forms, so a text stays on one line.
        /// </summary>
        public static string ExchangeBreakingChars(this string text) => text?.Replace(' ', '\u00A0').Replace('-', '\u2011');

        public static bool IsEmail(this string text)
        {
            if (string.IsNullOrWhiteSpace(text) || text.Contains(' ')) return false;
            try
            {
                var address = new MailAddress(text);
                return address.Address == text && address.Host.Contains('.');
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// True for digits only.
        /// </summary>
        public static bool IsNumber(this string text) => !string.IsNullOrEmpty(text) && text.All(char.IsDigit);

        /// <summary>
        /// A Swedish phone number in international form: spaces, hyphens and parentheses go, a
        /// leading 00 becomes +, and a leading 0 becomes +46.
        /// </summary>
        public static string ParsePhoneNumber(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return text;
            var number = new string(text.Where(c => char.IsDigit(c) || c == '+').ToArray());
            if (number.StartsWith("00")) return "+" + number.Substring(2);
            if (number.StartsWith("0")) return "+46" + number.Substring(1);
            return number;
        }
    }

    public static class ZonePresentationExtensions
    {
        /// <summary>
        /// The zones' codes, comma-separated.
        /// </summary>
        public static string ToZoneCodestring(this IList<ZonePresentationV2> zones) =>
            zones == null ? string.Empty : string.Join(", ", zones.Select(z => z.ZoneCode));
    }

#pragma warning disable CS0618 // TrafficTypeEnum is obsolete but still sent in old payloads
    public static class TrafficTypeEnumExtensions
    {
        public static bool IsWalk(this TrafficTypeEnum trafficType) => trafficType == TrafficTypeEnum.Walk;

        /// <summary>
        /// Bus lines draw their line number in a circle; trains, ferries and walks do not.
        /// </summary>
        public static bool DrawLineNoInCircle(this TrafficTypeEnum trafficType) =>
            trafficType is TrafficTypeEnum.CityBus or TrafficTypeEnum.LocalBus or TrafficTypeEnum.ExpressBus or TrafficTypeEnum.SLBus
                or TrafficTypeEnum.RegionBus or TrafficTypeEnum.ReplacementBus or TrafficTypeEnum.SchoolBus;
    }
#pragma warning restore CS0618
}
