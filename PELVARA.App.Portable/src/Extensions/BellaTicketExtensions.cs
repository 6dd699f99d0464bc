/*
 * Extension methods on BellaTicket that turn its validity and activation timestamps into remaining
 * seconds and display strings, and that filter and order ticket lists. All countdowns subtract
 * TimeDifferenceHelper's adjusted UTC now, so CurrentValidity, CurrentTimeLeftToActivation,
 * LessThanADayLeftOfValidity and ValidToWithStartMode share one clock. TimeLeft and
 * GetTimeLeftUntilActivation choose which of these values to format from the ticket's state. The
 * ownership filters compare each ticket's UserId with the logged-in user from BellaUserHelper, but
 * only when such a user exists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO;
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Portable.Extensions
{
	public static class BellaTicketExtensions
	{
		/// <summary>
		/// The branch order matters: a blacklisted ticket shows zero even if it is also scheduled
		/// or not yet activated.
		/// </summary>
		public static string TimeLeft(this BellaTicket ticket)
		{
			// Blacklisted
			if (ticket.IsBlacklisted)
			{
				return 0.ToFormattedValidity();
			}
			// Not activated or scheduled
			else if (ticket.IsUnactivatedSingleActivationTicket || ticket.IsScheduled)
			{
				// Nothing has started counting yet, so the full configured validity in seconds is
				// shown rather than a countdown.
				return ticket.Validity.ToFormattedValidity();
			}
			// Activation in progress or not activated or already activated single activation tickets
			else
			{
				return ticket.CurrentValidity().ToFormattedValidity();
			}
        }

        public static string GetNumberOfUsesLeft(this BellaTicket ticket)
        {
            // The last valid date is StartOfValidity plus Validity seconds minus one day, e.g.
            // start 1 March 00:00 with 2592000 s (30 days) gives 31 March, shown as 30 March.
            // StartOfValidity must have a value, because .Value throws otherwise.
            return string.Format(Strings.TicketActivationleftText, ticket.RemainingActivations, ticket.NumberOfActivations, ticket.StartOfValidity!.Value.AddSeconds(ticket.Validity).AddDays(-1).ToLocalShortDateFormat());
        }

        /// <summary>
        /// Uses the activation window when an activation is running or ofActivation forces it, and
        /// the whole ticket window otherwise. The result goes negative once the end has passed,
        /// e.g. activation at 10:00 with 3600 s, checked at 10:15, gives 2700. It is 0 when the
        /// relevant start is unknown.
        /// </summary>
        public static double CurrentValidity(this BellaTicket ticket, bool ofActivation = false)
		{
            if (ticket.ActivationIsActive || ofActivation)
            {
                if (!ticket.ActivationStartOfValidity.HasValue) return 0;
                var endTime = ticket.ActivationStartOfValidity.Value.AddSeconds(ticket.ActivationValidity);
                return (endTime - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).TotalSeconds;
            }
            else
            {
                if (!ticket.StartOfValidity.HasValue) return 0;
                var endTime = ticket.StartOfValidity.Value.AddSeconds(ticket.Validity);
                return (endTime - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).TotalSeconds;
            }
		}

        /// <summary>
        /// Seconds until the CanBeActivatedTo deadline, negative after it and 0 when no deadline is
        /// set.
        /// </summary>
        public static double CurrentTimeLeftToActivation(this BellaTicket ticket)
        {
            if (!ticket.CanBeActivatedTo.HasValue) return 0;
            return (ticket.GetActivationTimeLimit() - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).TotalSeconds;
        }

        /// <summary>
        /// Callers must check CanBeActivatedTo.HasValue first, as both public users here do.
        /// </summary>
        private static DateTime GetActivationTimeLimit(this BellaTicket ticket)
        {
            return ticket.CanBeActivatedTo!.Value;
		}

        /// <summary>
        /// Returns false when no deadline exists, so such tickets take the day-format branch in
        /// GetTimeLeftUntilActivation.
        /// </summary>
        private static bool LessThanADayLeftOfValidity(this BellaTicket ticket)
		{
            if (!ticket.CanBeActivatedTo.HasValue) return false;
            return (ticket.GetActivationTimeLimit() - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).TotalSeconds < TimeSpan.FromDays(1).TotalSeconds;
        }

        public static string GetTimeLeftUntilActivation(this BellaTicket ticket)
        {
            // With 5 hours left (18000 s, under 86400) the hours-and-minutes stamp is used; with 3
            // days left, the day count. The ?? "" turns a null from either formatter into an empty
            // string.
            return ((ticket.LessThanADayLeftOfValidity()) ? ticket.CurrentTimeLeftToActivation().SecondsToHoursMinutesAsTimeStamp() : ticket.CurrentTimeLeftToActivation().SecondsToDays()) ?? "";
		}

		public static IEnumerable<BellaTicket> OrderByStatusAndActivation(this IEnumerable<BellaTicket> tickets)
		{
			// Descending on a bool puts active activations first; the ascending ThenBy calls put
			// false before true, so unscheduled, already-activated and partly used tickets come
			// first. Ties end with the least remaining validity first.
			return tickets.OrderByDescending(t => t.ActivationIsActive).ThenBy(t => t.IsScheduled).ThenBy(t => t.IsUnactivatedSingleActivationTicket).ThenBy(t => t.NumberOfActivations == t.RemainingActivations).ThenBy(t => t.CurrentValidity(false));
		}

		public static IEnumerable<IUsedTicket> OrderForUsedAndSentTickets(this IEnumerable<IUsedTicket> tickets)
		{
			// Newest first, keyed by send time for sent tickets and by StartOfValidity for all
			// others. Any IUsedTicket that is not a SentTicket must be a BellaTicket, or the cast
			// throws.
			return tickets.OrderByDescending(t =>
			{
				if(t is SentTicket sentTicket)
					return sentTicket.TicketSentTime;
				else
					return ((BellaTicket)t).StartOfValidity;
			});
        }

        /// <summary>
        /// Returns ValidTo for a ticket taking into account the 
        /// start mode
        /// </summary>
        /// 
        public static DateTime ValidToWithStartMode(this BellaTicket ticket)
        {
            // The seconds are passed as the seconds argument; TimeSpan accepts values above 59 and
            // carries them into minutes and hours.
            TimeSpan activationValidity = new TimeSpan(0, 0, ticket.ActivationValidity);
            TimeSpan validity = new TimeSpan(0, 0, ticket.Validity);

            // If StartMode==Now and ticket is already activated, ValidTo must be the original ValidTo
            if (ticket.StartOfValidity.HasValue && TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.WithStartMode(ticket.ActivationStartMode).Add(activationValidity) > ticket.StartOfValidity.Value.Add(validity))
            {
                // The activation window is capped at the ticket's own end. E.g. validity ending 8
                // Jan 00:00, with a start-mode-adjusted now of 7 Jan 23:30 and 3600 s of
                // activation, would reach 00:30, so 8 Jan 00:00 is returned.
                return ticket.StartOfValidity.Value.Add(validity);
            }

            // Otherwise use the start activation time calculations
            return TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.WithStartMode(ticket.ActivationStartMode).Add(activationValidity);
        }

        /// <summary>
        /// Joins "count abbreviation name" entries. An entry at an even index starts a new line and
        /// one at an odd index follows ", ", so three travellers give "a, b,\nc". With exactly two,
        /// the second always goes on a new line. The whole result is lowercased.
        /// </summary>
        public static string GetFormattedTicketTypeString(this BellaTicket ticket)
        {
            var description = "";
            var index = 0;

            // Checked before Travellers is read; a null ticket gives an empty string.
            if (ticket == null) return string.Empty;
            var tickets = ticket.Travellers.Select(t => $"{t.Count} {Strings.SharedNumberabbreviationText} {t.Name}");
            foreach (var tick in tickets)
            {
                if (index == 0)
                {
                    description = tick;
                }
                else
                {
                    // tickets is a deferred Select, so Count() re-enumerates Travellers on every
                    // pass after the first.
                    if (index % 2 == 0 || tickets.Count() == 2)
                    {
                        description += ",\n" + tick;
                    }
                    else
                    {
                        description += ", " + tick;
                    }
                }
                index++;
            }

            return description.ToLower();
        }

        /// <summary>
        /// Drops expired tickets; when a user exists, it keeps only that user's tickets and
        /// device-assigned ones. With no user, every non-expired ticket is kept.
        /// </summary>
        public static IList<BellaTicket> AllOwnedAndNotExpired(this IList<BellaTicket> tickets)
        {
            var tic = tickets.Where(t => !t.IsExpired);
            if (BellaUserHelper.Instance.Exists())
                tic = tic.Where(t => (BellaUserHelper.Instance.Get().UserIdInt == t.UserId) || t.AssignedToDevice);

            return tic.ToList();
        }

        public static IList<BellaTicket> AllUsable(this IList<BellaTicket> tickets)
        {
            return tickets.Where(t => !t.IsExpired && !t.IsBlacklisted).ToList();
        }

        /// <summary>
        /// Return all unssuable tickets.
        /// </summary>
        /// 
        public static IList<BellaTicket> AllExpired(this IList<BellaTicket> tickets)
        {
            try
            {
                // Without a logged-in user, only device-assigned expired tickets are returned.
                if (BellaUserHelper.Instance.Exists())
                    return tickets.Where(t => t.IsExpired && (t.AssignedToDevice || t.UserId == BellaUserHelper.Instance.Get().UserIdInt)).ToList();
                else
                    return tickets.Where(t => t.IsExpired && t.AssignedToDevice).ToList();
            }
            catch (Exception e)
            {
                // Any exception is reported to analytics instead of thrown, and the caller gets
                // the empty list below.
                AnalyticsHelper.Instance.SendException(typeof(BellaTicketExtensions), "Could not get all used tickets", e,
                    transactionId: "AllExpired");
            }

            return new List<BellaTicket>();
        }

        /// <summary>
        /// Returns true if the logged in user has the original ownership.
        /// </summary>
        public static bool UserHasOriginalOwnership(this BellaTicket ticket)
        {
            // If the ticket has no mark for original ownership
            // it means there is no need to check further 
            if (!ticket.OriginalUserId.HasValue)
            {
                return true;
            }

            // If it has it, we can check if logged in user did receive the ticket
            // and therefore has the original ownership:
            return ticket.OriginalUserId == BellaUserHelper.Instance.Get().UserIdInt;
        }

        public static string NotificationTitle(this BellaTicket ticket)
        {
            return ticket.ProductCategory.Name;
        }

        public static string NotificationText(this BellaTicket ticket)
        {
            // Validity is in seconds and is shown as days, hours or minutes; county tickets use
            // their own description format with the same two arguments.
            var validity = ticket.Validity;

            if (ticket.IsCounty)
            {
                return string.Format(Strings.SharedCountyticketdescriptionText,
                    ticket.Zones.ToZoneCodestring(), validity.SecondsToDaysOrHoursOrMinutes()!);
            }

            return string.Format(Strings.SharedTicketdescriptionText,
                ticket.Zones.ToZoneCodestring(),
                validity.SecondsToDaysOrHoursOrMinutes()!);
        }

        public static string GetValidityString(this BellaTicket ticket)
        {
            // Falls back to the issue time when validity has not started.
            var validity = ticket.StartOfValidity ?? ticket.TimeOfIssue;
            
            return validity.ToLocalDateFormat();
        }

        public static string GetTicketAndTravellerInfoForScreenReader(this BellaTicket bellaTicket)
        {
            // Unlike GetFormattedTicketTypeString, it omits the number abbreviation and keeps
            // case, since the text is read aloud. The result ends with a trailing space.
            var travellers = bellaTicket.Travellers.Select(t => $"{t.Count} {t.Name}");
            return $"{bellaTicket.ProductCategory.Name}, {string.Join(", ", travellers)}, {Strings.SharedZonesLabel}: {string.Join(", ", bellaTicket.Zones.Select(z=>z.ZoneCode))} ";
        }
    }
}
