/*
 * Extension methods that turn a journey into values for display: disturbance flags, departure and
 * arrival time strings, start and end stop names, zone and line summaries. Each method reads the
 * journey's route links and times, and none of them changes the journey. Several methods build
 * their text from the route link helpers in RouteLinkExtensions, such as GetStartPointText and
 * GetLocalDepartureTime. Where a real-time value is optional, a method uses it if present and
 * otherwise uses the scheduled time.
 */
using System;
using System.Linq;
using PELVARA.Api.DTO.Deviation;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Design;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Formatters;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.Zones;
using static PELVARA.Api.DTO.Deviation.DeviationSeverity;
using Journey = PELVARA.App.Portable.Business.Entities.Journey;
using StopPoint = PELVARA.App.Portable.Business.Entities.StopPoint;

namespace PELVARA.App.Portable.Extensions
{
	public static class JourneyExtensions
	{
		/// <summary>
		/// True if any leg has a deviation whose severity is one of the three disturbance kinds;
		/// Information-level deviations are handled separately by HasDeviationInformation.
		/// </summary>
		public static bool HasDeviationDisturbances(this Journey journey)
		{
			return journey.RouteLinks.Any(r =>
				r.Deviations.Any(d => d.Severity is SAPtraffic or SlcmDynamic or IntegralMessage));
		}
		
		public static bool HasDeviationInformation(this Journey journey)
		{
			return journey.RouteLinks.Any(r =>
				r.Deviations.Any(d => d.Severity is Information));
		}
		
		/// <summary>
		/// Returns four parts (lead text, time span, "from" label, start point text) taken from the
		/// first leg that is not a walk, or null if every leg is a walk. If that departure is still
		/// ahead, the lead and time parts are filled and "from" is lowercased to follow them. If it
		/// has passed, the first two parts are empty and "from" keeps its capital.
		/// </summary>
		public static string[] GetDepartureDescriptionText(this Journey journey)
		{
			var departureRouteLink = journey.RouteLinks.FirstOrDefault(r => !r.Line.TrafficType.IsWalk);

			if (departureRouteLink != null)
			{
				var dateTime = departureRouteLink.RealTimeDepartureDateTime ?? departureRouteLink.DepartureDateTime;

				// Compares against the helper's adjusted "now", so the result depends on that
				// helper's time correction.
				var timeSpan = dateTime - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;

				var text = timeSpan.Ticks > 0 ? Strings.journeyDepartIn : string.Empty;
				var time = timeSpan.Ticks > 0 ? timeSpan.ToShortTimeFormat() : string.Empty;
				var from = timeSpan.Ticks > 0 ? Strings.SharedFromLabel.ToLower() : Strings.SharedFromLabel;

				return new[] {text, time, from, departureRouteLink.GetStartPointText()};
			}

			return null;
		}

		/// <summary>
		/// When the journey's origin is a censored point, falls back to the first leg that starts
		/// at a real stop; if no such leg exists, the censored origin is returned.
		/// </summary>
		public static StopPoint GetFromPointCensored(this Journey journey)
		{
			if (journey.From.Type == StopPointType.CensoredPoint)
			{
				var departureRouteLink = journey.RouteLinks.FirstOrDefault(r => r.From.Type != StopPointType.CensoredPoint);

				if (departureRouteLink != null)
				{
					return departureRouteLink.From;
				}
			}

			return journey.From;
		}

		public static StopPoint GetToPointCensored(this Journey journey)
		{
			if (journey.To.Type == StopPointType.CensoredPoint)
			{
				// Searches from the end so the fallback is the last leg whose destination is a
				// real stop, mirroring GetFromPointCensored.
				var departureRouteLink = journey.RouteLinks.LastOrDefault(r => r.To.Type != StopPointType.CensoredPoint);

				if (departureRouteLink != null)
				{
					return departureRouteLink.To;
				}
			}

			return journey.To;
		}

		/// <summary>
		/// With realtime set, uses the real-time departure if present and otherwise the scheduled
		/// one. A non-timing point gets the localized circa prefix and a plain space.
		/// </summary>
		public static string GetLocalDepartureTime(this Journey journey, bool realtime = false)
		{
			var time = !realtime ? journey.DepartureDateTime : journey.RealTimeDepartureDateTime ?? journey.DepartureDateTime;

			if (!journey.DepartureIsTimingPoint)
			{
				return $"{Strings.SharedCircaText} {time.ToLocalTimeFormat()}";
			}

			return time.ToLocalTimeFormat();
		}

		public static string GetLocalArrivalTime(this Journey journey, bool realtime = false)
		{
			var time = !realtime ? journey.ArrivalDateTime : journey.RealTimeArrivalDateTime ?? journey.ArrivalDateTime;

			if (!journey.ArrivalIsTimingPoint)
			{
				return $"{Strings.SharedCircaText} {time.ToLocalTimeFormat()}";
			}

			return time.ToLocalTimeFormat();
		}

		/// <summary>
		/// A name containing "#" is replaced by the localized "from here" text. A null journey or
		/// origin is reported to analytics and gives an empty string, as does an empty name.
		/// </summary>
		public static string FromDisplayName(this Journey journey)
		{
			if (journey != null && journey.From is not null)
			{
				if (!string.IsNullOrEmpty(journey.From.Name))
				{
					if (journey.From.Name.Contains("#"))
					{
						return Strings.fromHere;
					}

					return journey.From.Name;
				}
			}
			else
			{
				AnalyticsHelper.Instance.SendException(typeof(JourneyExtensions),"FromDisplayName tried to use a null Journey.", new NullJourneyException(), false, "FromDisplayName");
			}

			return string.Empty;
		}

		/// <summary>
		/// The guard checks the journey and its From point, then reads To.Name. A destination name
		/// containing "#" also maps to the "from here" text.
		/// </summary>
		public static string ToDisplayName(this Journey journey)
		{
			if (journey != null && journey.From is not null)
			{
				if (!string.IsNullOrEmpty(journey.To.Name))
				{
					if (journey.To.Name.Contains("#"))
					{
						return Strings.fromHere;
					}

					return journey.To.Name;
				}
			}
			else
			{
				AnalyticsHelper.Instance.SendException(typeof(JourneyExtensions), "FromDisplayName tried to use a null Journey.", new NullJourneyException(), false, "ToDisplayName");
			}

			return string.Empty;
		}
		
		/// <summary>
		/// Builds "departure - arrival", with each side possibly carrying the circa prefix from the
		/// two time methods above.
		/// </summary>
		public static string GetRouteTitle(this Journey journey, bool realtime = false)
		{
			return $"{journey.GetLocalDepartureTime(realtime)} - {journey.GetLocalArrivalTime(realtime)}";
		}
		
		public static bool HasCallTrip(this Journey journey)
		{
			return journey.RouteLinks.Any(r => r.IsCallTrip);
		}

		public static bool HasLocalService(this Journey journey)
		{
			return journey.RouteLinks.Any(r => r.Line.TrafficType.IsLocalService);
		}

		public static string GetJourneyChangesText(this Journey journey)
		{
			// Zero changes is shown as a dash rather than "0".
			if (journey.NoOfChanges == 0)
			{
				return "-";
			}
			return journey.NoOfChanges.ToString();
		}

		public static string GetZonesString(this Journey journey)
		{
			// A null or empty zone list gives "-"; otherwise the zone codes are joined, e.g. codes
			// A and B give "A, B".
			if (journey.Zones == null || journey.Zones.Count == 0)
			{
				return "-";
			}
			var zones = journey.Zones.Select(z => z.ZoneCode).ToList();
			return string.Join(", ", zones);
		}
		
		public static string GetDepartureText(this Journey journey)
		{
			var date = !journey.RealTimeDepartureDateTime.HasValue ? journey.DepartureDateTime : journey.RealTimeDepartureDateTime.Value;
			return date.ToDepartureCountdown();
		}
		
		public static string GetCancelledDepartureText(this Journey journey)
		{
			// The localized text is a format template whose placeholder gets the scheduled
			// departure in local time as HH:mm; the real-time value is not used here.
			var culture = Strings.TraveltabCanceleddepartureText;
			var date = journey.DepartureDateTime;
			return string.Format(culture, date.ToLocalTime().ToString("HH:mm")) ?? "";
		}
		
		/// <summary>
		/// Appends the calculated travel time in parentheses directly after the route title, with
		/// no separator, unless excludeCalculatedTravelTime is set. Both parts go through
		/// ExchangeBreakingChars.
		/// </summary>
		public static string GetFormattedTimeString(this Journey journey, bool realtime = false, bool excludeCalculatedTravelTime = false)
		{
			return excludeCalculatedTravelTime == false
				? (journey.GetRouteTitle(realtime).ExchangeBreakingChars() + $"({TimeFormatter.CalculateTravelTime(journey.TravelTime)})".ExchangeBreakingChars())
				: (journey.GetRouteTitle(realtime).ExchangeBreakingChars() ?? "");
		}
		
		/// <summary>
		/// Unlike GetZonesString, an empty list gives an empty string rather than a dash.
		/// </summary>
		public static string GetFormattedZonesString(this Journey journey)
		{
			return string.Join(", ", journey.Zones.Select(z => z.ZoneCode));
		}

		public static string GetFormattedLineNames(this Journey journey)
		{
			// Walking legs are skipped. A leg with a non-zero train number shows only the line
			// name, and other legs prefix the traffic type name, e.g. "Bus 4". The names are
			// joined with ". ".
			var lineNames = journey.RouteLinks.Where(l => !l.Line.TrafficType.IsWalk).Select(x =>
			{
				return x.Line.TrainNo != 0 ? $"{x.Line.Name}" : $"{x.Line.TrafficType.Name} {x.Line.Name}";
			}).ToArray();
			return string.Join(". ", lineNames);
		}
	}
}
