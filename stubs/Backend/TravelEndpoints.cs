// Backend stand-in: journeys, stops, departures, lines, traffic types, favourites' info, deviations and service notices.
using System.Globalization;
using PELVARA.Api.DTO;
using PELVARA.Api.DTO.Error;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.Backend;

/// <summary>The paths of PELVARA.App.Portable's JourneyOperations, LineOperations, TrafficTypeOperations and DeviceOperations.GetServiceInformation.</summary>
public static class TravelEndpoints
{
    public static void Map(WebApplication app, State s)
    {
        var t = s.Timetable;
        app.Get("/api/v5/journeys", http =>
        {
            var q = http.Request.Query;
            var from = t.StopFromId(q["fromPointId"]);
            var to = t.StopFromId(q["toPointId"]);
            var time = ParseTime(q["dateTime"]);
            var types = q["trafficTypes"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(x => int.TryParse(x, out var n) ? n : throw Api.Error(BackendErrorCode.InvalidTrafficTypes, $"Not a traffic type: '{x}'.")).ToHashSet();
            var legs = t.Search(from.Id, to.Id, time, q["directionType"] == "1", Int(q["afterLimit"]), Int(q["beforeLimit"]), types);
            return legs.Select(l => t.ToJourney(l, s.Catalogue, DateTime.UtcNow)).ToList();
        });
        app.Get("/api/v5/journey/{journeyKey}", http => t.ToJourney(t.ParseKey((string)http.Request.RouteValues["journeyKey"]!), s.Catalogue, DateTime.UtcNow));
        app.Get("/api/v3/stops", http =>
        {
            var query = Uri.UnescapeDataString(http.Request.Query["query"].ToString()).Trim();
            return t.Stops.Where(x => x.Name.Contains(query, StringComparison.CurrentCultureIgnoreCase)).OrderBy(x => x.Name)
                .Select(x => t.ToStopPoint(x.Id)).ToList();
        });
        app.Get("/api/v4/stop/{id:int}", http => t.Departures(int.Parse((string)http.Request.RouteValues["id"]!), DateTime.UtcNow));
        app.Get("/api/v4/stops/map", _ => t.Stops.Select(x => new StopPointWithMapData
        {
            Id = x.Id, Name = x.Name, Latitude = x.Lat, Longitude = x.Lng, ChangePriority = t.Lines.Count(l => l.Stops.Contains(x.Id))
        }).ToList());
        app.Get("/api/v4/lines", _ => t.Variants.Select(t.ToTrafficLine).ToList());
        app.Get("/api/v4/line/{lineNo:int}/variant/{routeLinkKey}", http =>
        {
            var key = Uri.UnescapeDataString((string)http.Request.RouteValues["routeLinkKey"]!);
            var variant = t.Variants.FirstOrDefault(v => v.Line.LineNo.ToString() == (string)http.Request.RouteValues["lineNo"]! && v.Key == key)
                ?? throw Api.Error(BackendErrorCode.NoJourneyPathFound, "No such line variant.", 404);
            return t.ToTrafficLine(variant);
        });
        app.Get("/api/v1/traffictypes", _ => t.TrafficTypes);
        app.Get("/api/v2/deviations/app", _ => t.Deviations.Where(d => d.Scopes.Any(x => x.ToDateTime >= DateTime.UtcNow)).ToList());

        // Each favourite between two known stops (a position counts as its nearest stop) gets its next journey; others are left out.
        app.Post<FavoriteInfoRequestWrapperV4>("/api/v5/favoriteinfo", Auth.Plain, c =>
            (c.Payload.FavoriteInfoRequests ?? new List<FavoriteInfoRequestV4>()).Select(r =>
            {
                var when = r.JourneyDateTime < DateTime.UtcNow ? DateTime.UtcNow : r.JourneyDateTime.ToUniversalTime();
                var from = t.FindStop(r.FromId);
                var to = t.FindStop(r.ToId);
                if (from == null || to == null || from == to) return null;
                var legs = t.Search(from.Id, to.Id, when, false, 1, 0).FirstOrDefault();
                if (legs == null) return null;
                var deviations = legs.Any(l => t.DeviationsFor(l.Trip.V.Line.LineNo, legs[0].Departure).Any());
                return new FavoriteInfoV3
                {
                    FavoriteId = r.FavoriteId, DepartureDateTime = legs[0].Departure, DepartureIsTimingPoint = true,
                    LinesInRoutes = legs.Select(l => l.Trip.V.Line.LineNo.ToString()).ToList(), HasDepartureDeviations = deviations
                };
            }).Where(x => x != null).ToList());

        // Service notices for this platform and build, in force now, in the caller's language.
        app.Post<ServiceInformationRequestV3>("/api/v5/info", Auth.Plain, c =>
        {
            var now = DateTime.UtcNow;
            var swedish = c.Http.Request.Headers.AcceptLanguage.ToString().StartsWith("sv", StringComparison.OrdinalIgnoreCase);
            return t.ServiceInformation
                .Where(i => !i.Removed && (i.Platform == null || string.Equals(i.Platform, c.Payload.OS, StringComparison.OrdinalIgnoreCase))
                            && (i.MinBuild == null || c.Payload.Build >= i.MinBuild) && (i.MaxBuild == null || c.Payload.Build <= i.MaxBuild)
                            && (i.Start == null || i.Start <= now) && (i.Stop == null || i.Stop >= now))
                .OrderByDescending(i => i.Priority)
                .Select(i => new ServiceInformationV5
                {
                    Id = i.Id, Text = swedish ? i.TextSv : i.TextEn, Title = swedish ? i.TitleSv : i.TitleEn, Expires = i.Expires,
                    Start = i.Start, Priority = i.Priority, Link = i.Link, LinkText = swedish ? i.LinkTextSv : i.LinkTextEn
                }).ToList();
        });
    }

    private static int Int(string? value) => int.TryParse(value, out var n) ? Math.Clamp(n, 0, 20) : 0;

    /// <summary>The search time; the app does not escape the query, so a '+' of an offset may arrive as a space.</summary>
    private static DateTime ParseTime(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return DateTime.UtcNow;
        const DateTimeStyles styles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;
        return DateTime.TryParse(value.Trim(), CultureInfo.InvariantCulture, styles, out var time)
               || DateTime.TryParse(value.Trim().Replace(' ', '+'), CultureInfo.InvariantCulture, styles, out time)
            ? DateTime.SpecifyKind(time, DateTimeKind.Utc)
            : throw Api.Error(BackendErrorCode.InvalidDate, $"Not a date: '{value}'.");
    }
}
