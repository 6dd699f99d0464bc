// Backend stand-in: stops, lines, trips, departures and journeys computed from Data/timetable.json.
using System.Globalization;
using Newtonsoft.Json;
using PELVARA.Api.DTO;
using PELVARA.Api.DTO.Deviation;
using PELVARA.Api.DTO.Error;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.Backend;

/// <summary>A stop of the timetable: its place, its stop area and its price zone.</summary>
public sealed class StopData
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string Area { get; set; } = "";
    public int ZoneId { get; set; }
    public double Lat { get; set; }
    public double Lng { get; set; }
}

/// <summary>
/// A line: its stops in order, the minutes from the first stop to each, and a departure every Headway
/// minutes from FirstMinute to LastMinute after midnight (UTC). It runs both ways.
/// </summary>
public sealed class LineData
{
    public int LineNo { get; set; }
    public string Name { get; set; } = "";
    public int TrafficTypeId { get; set; }
    public List<int> Stops { get; set; } = new();
    public List<int> Minutes { get; set; } = new();
    public int FirstMinute { get; set; }
    public int LastMinute { get; set; }
    public int Headway { get; set; }
    /// <summary>A call trip: it runs only when the rider has booked it by phone.</summary>
    public bool CallTrip { get; set; }
}

/// <summary>One direction of a line (1 as listed, 2 reversed); its key is the route link key.</summary>
public sealed record Variant(LineData Line, int Dir, List<int> Stops, List<int> Minutes)
{
    public string Key => $"{Line.LineNo}-{Dir}";
}

/// <summary>One run of a variant; its journey number is the direction times 1000 plus its run of the day.</summary>
public sealed record Trip(Variant V, DateTime Start, int JourneyNo)
{
    public DateTime At(int index) => Start.AddMinutes(V.Minutes[index]);
    public DateTime End => At(V.Stops.Count - 1);
}

/// <summary>A ride on one trip from one stop index to a later one.</summary>
public sealed record Leg(Trip Trip, int From, int To)
{
    public DateTime Departure => Trip.At(From);
    public DateTime Arrival => Trip.At(To);
}

/// <summary>
/// The timetable with what is computed from it: journeys (direct and with one change), departures,
/// line variants, and the deviations and service notices of its data.
/// </summary>
public sealed class Timetable
{
    private const int ChangeMinutes = 2;

    public List<TrafficTypeV2> TrafficTypes { get; set; } = new();
    public List<StopData> Stops { get; set; } = new();
    public List<LineData> Lines { get; set; } = new();
    public List<DeviationJsonV2> Deviations { get; set; } = new();
    public List<ServiceInformationV5FullItem> ServiceInformation { get; set; } = new();

    public static Timetable Load(string path) => JsonConvert.DeserializeObject<Timetable>(File.ReadAllText(path))!;

    public IEnumerable<Variant> Variants => Lines.SelectMany(l => new[]
    {
        new Variant(l, 1, l.Stops, l.Minutes),
        new Variant(l, 2, Enumerable.Reverse(l.Stops).ToList(), Enumerable.Reverse(l.Minutes).Select(m => l.Minutes[^1] - m).ToList())
    });

    public StopData Stop(int id) => Stops.FirstOrDefault(s => s.Id == id)
        ?? throw Api.Error(BackendErrorCode.InvalidStopPointId, $"No stop {id}.", 404);

    public StopData StopFromId(string? id) => FindStop(id) ?? throw Api.Error(BackendErrorCode.InvalidFromOrTo, $"No stop '{id}'.");

    /// <summary>A journey point: a stop by id, or for a position ("latitude_longitude": the user's or a map point) the nearest stop.</summary>
    public StopData? FindStop(string? id)
    {
        if (int.TryParse(id, out var n)) return Stops.FirstOrDefault(s => s.Id == n);
        var position = (id ?? "").Split('_');
        if (position.Length != 2 || !double.TryParse(position[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
            || !double.TryParse(position[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng)) return null;
        var east = Math.Cos(lat * Math.PI / 180);
        return Stops.MinBy(s => Math.Pow(s.Lat - lat, 2) + Math.Pow((s.Lng - lng) * east, 2));
    }

    public TrafficTypeV2 TrafficType(LineData line) => TrafficTypes.First(t => t.Id == line.TrafficTypeId);

    /// <summary>The runs of the variant that leave their first stop between from and to.</summary>
    public IEnumerable<Trip> Trips(Variant v, DateTime from, DateTime to)
    {
        for (var day = from.Date.AddDays(-1); day <= to.Date; day = day.AddDays(1))
            for (int run = 0, minute = v.Line.FirstMinute; minute <= v.Line.LastMinute; run++, minute += v.Line.Headway)
            {
                var start = DateTime.SpecifyKind(day.AddMinutes(minute), DateTimeKind.Utc);
                if (start >= from && start <= to) yield return new Trip(v, start, v.Dir * 1000 + run + 1);
            }
    }

    /// <summary>The run with that journey number on the given service day, if the line has it.</summary>
    public Trip? TripByNo(int lineNo, int journeyNo, DateTime day)
    {
        var v = Variants.FirstOrDefault(x => x.Line.LineNo == lineNo && x.Dir == journeyNo / 1000);
        var minute = v == null ? -1 : v.Line.FirstMinute + (journeyNo % 1000 - 1) * v.Line.Headway;
        if (v == null || journeyNo % 1000 < 1 || minute > v.Line.LastMinute) return null;
        return new Trip(v, DateTime.SpecifyKind(day.Date.AddMinutes(minute), DateTimeKind.Utc), journeyNo);
    }

    /// <summary>The run with that journey number that is running now, or else today's.</summary>
    public Trip? CurrentTrip(int lineNo, int journeyNo, DateTime now) =>
        new[] { now.Date.AddDays(-1), now.Date }.Select(d => TripByNo(lineNo, journeyNo, d))
            .FirstOrDefault(t => t != null && t.Start.AddMinutes(-30) <= now && t.End >= now)
        ?? TripByNo(lineNo, journeyNo, now.Date);

    /// <summary>
    /// Journeys from one stop to another: direct ones and ones with one change, without those that
    /// another journey beats. By departure (arrival = false) it gives <paramref name="before"/> journeys
    /// leaving before the time and <paramref name="after"/> leaving at or after it; by arrival, the
    /// latest <paramref name="after"/> arriving by the time and <paramref name="before"/> arriving later. Only lines
    /// of the given traffic types are used, all when none are given.
    /// </summary>
    public List<List<Leg>> Search(int from, int to, DateTime time, bool arrival, int after, int before, ISet<int>? trafficTypes = null)
    {
        if (from == to) throw Api.Error(BackendErrorCode.FromAndToAreSame, "From and to are the same stop.");
        if (after + before <= 0) after = 5;
        var windowFrom = time.AddHours(-6);
        var windowTo = time.AddHours(6);
        var found = new List<List<Leg>>();
        var variants = Variants.Where(v => trafficTypes == null || trafficTypes.Count == 0 || trafficTypes.Contains(v.Line.TrafficTypeId)).ToList();
        foreach (var a in variants)
        {
            var i = a.Stops.IndexOf(from);
            if (i < 0) continue;
            var j = a.Stops.IndexOf(to);
            if (j > i)
                found.AddRange(Trips(a, windowFrom, windowTo).Select(t => new List<Leg> { new(t, i, j) }));
            for (var k = i + 1; k < a.Stops.Count; k++)
            {
                if (a.Stops[k] == to) break;
                foreach (var b in variants.Where(b => b.Line != a.Line))
                {
                    int p = b.Stops.IndexOf(a.Stops[k]), q = b.Stops.IndexOf(to);
                    if (p < 0 || q <= p) continue;
                    foreach (var first in Trips(a, windowFrom, windowTo))
                    {
                        var ready = first.At(k).AddMinutes(ChangeMinutes);
                        var second = Trips(b, ready.AddMinutes(-b.Minutes[p]), ready.AddHours(3)).FirstOrDefault(t => t.At(p) >= ready);
                        if (second != null) found.Add(new List<Leg> { new(first, i, k), new(second, p, q) });
                    }
                }
            }
        }

        var best = found.GroupBy(l => l[0].Departure)
            .Select(g => g.OrderBy(l => l[^1].Arrival).ThenBy(l => l.Count).First()).ToList();
        best = best.Where(r => !best.Any(s => s[0].Departure >= r[0].Departure && s[^1].Arrival <= r[^1].Arrival
                                              && (s[0].Departure > r[0].Departure || s[^1].Arrival < r[^1].Arrival)))
            .OrderBy(l => l[0].Departure).ToList();
        return arrival
            ? best.Where(l => l[^1].Arrival <= time).TakeLast(after).Concat(best.Where(l => l[^1].Arrival > time).Take(before)).ToList()
            : best.Where(l => l[0].Departure < time).TakeLast(before).Concat(best.Where(l => l[0].Departure >= time).Take(after)).ToList();
    }

    /// <summary>The journey key: each leg as line.journey.yyyyMMdd.fromStop.toStop, joined by '_'.</summary>
    public static string Key(List<Leg> legs) => string.Join("_", legs.Select(l =>
        $"{l.Trip.V.Line.LineNo}.{l.Trip.JourneyNo}.{l.Trip.Start:yyyyMMdd}.{l.Trip.V.Stops[l.From]}.{l.Trip.V.Stops[l.To]}"));

    public List<Leg> ParseKey(string key)
    {
        var legs = new List<Leg>();
        foreach (var part in key.Split('_'))
        {
            var f = part.Split('.');
            Trip? trip = null;
            if (f.Length == 5 && int.TryParse(f[0], out var line) && int.TryParse(f[1], out var no)
                && DateTime.TryParseExact(f[2], "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var day))
                trip = TripByNo(line, no, day);
            int from = trip?.V.Stops.IndexOf(int.TryParse(f.ElementAtOrDefault(3), out var a) ? a : 0) ?? -1;
            int to = trip?.V.Stops.IndexOf(int.TryParse(f.ElementAtOrDefault(4), out var b) ? b : 0) ?? -1;
            if (trip == null || from < 0 || to <= from)
                throw Api.Error(BackendErrorCode.NoJourneyFound, $"No journey '{key}'.", 404);
            legs.Add(new Leg(trip, from, to));
        }
        return legs;
    }

    public StopPointV3 ToStopPoint(int id)
    {
        var s = Stop(id);
        return new StopPointV3 { Id = s.Id, Name = s.Name, Type = StopPointType.BusStop, Coordinate = new CoordinateV2(s.Lat, s.Lng) };
    }

    public LineV4 ToLine(Trip trip) => new()
    {
        Name = trip.V.Line.Name, LineNo = trip.V.Line.LineNo, JourneyNo = trip.JourneyNo, JourneyDirection = trip.V.Dir,
        Towards = Stop(trip.V.Stops[^1]).Name, TrafficType = TrafficType(trip.V.Line), RouteLinkKey = trip.V.Key
    };

    public TrafficLineV4 ToTrafficLine(Variant v) => new()
    {
        LineNo = v.Line.LineNo, Name = v.Line.Name, Towards = Stop(v.Stops[^1]).Name, RouteLinkKey = v.Key,
        TrafficType = TrafficType(v.Line),
        StopPoints = v.Stops.Select(ToStopPoint).ToList(),
        Path = v.Stops.Select(id => ToStopPoint(id).Coordinate).ToList()
    };

    public JourneyV5 ToJourney(List<Leg> legs, Catalogue catalogue, DateTime now)
    {
        var stops = legs.SelectMany(l => l.Trip.V.Stops.Skip(l.From).Take(l.To - l.From + 1)).ToList();
        var zoneIds = stops.Select(s => Stop(s).ZoneId).Distinct().OrderBy(z => z).ToList();
        var from = ToStopPoint(stops[0]);
        var to = ToStopPoint(stops[^1]);
        return new JourneyV5
        {
            JourneyKey = Key(legs),
            From = from, FromUsedInSearch = from, To = to, ToUsedInSearch = to,
            DepartureDateTime = legs[0].Departure, DepartureIsTimingPoint = true,
            ArrivalDateTime = legs[^1].Arrival, ArrivalIsTimingPoint = true,
            TravelTime = (int)(legs[^1].Arrival - legs[0].Departure).TotalMinutes,
            NoOfChanges = legs.Count - 1,
            PriceZoneList = string.Join(",", zoneIds),
            Zones = catalogue.ZonesFor(zoneIds),
            BuyableProductCategories = catalogue.Buyable(null, zoneIds.Count, false),
            JourneyInformationMessages = new List<JourneyInformationMessage>(),
            RouteLinks = legs.Select(l => new RouteLinkV4
            {
                RouteLinkKey = l.Trip.V.Key,
                IsCallTrip = l.Trip.V.Line.CallTrip,
                Line = ToLine(l.Trip),
                From = ToStopPoint(l.Trip.V.Stops[l.From]),
                To = ToStopPoint(l.Trip.V.Stops[l.To]),
                DepartureDateTime = l.Departure, DepartureIsTimingPoint = true,
                ArrivalDateTime = l.Arrival, ArrivalIsTimingPoint = true,
                PointsOnRoute = Enumerable.Range(l.From, l.To - l.From + 1).Select(i =>
                {
                    var s = Stop(l.Trip.V.Stops[i]);
                    return new RouteLinkPointV3
                    {
                        Id = s.Id, Name = s.Name, Area = s.Area, ArrivalDateTime = l.Trip.At(i),
                        Coordinate = new CoordinateV2(s.Lat, s.Lng)
                    };
                }).ToList(),
                Path = Enumerable.Range(l.From, l.To - l.From + 1).Select(i => ToStopPoint(l.Trip.V.Stops[i]).Coordinate).ToList(),
                Deviations = DeviationsFor(l.Trip.V.Line.LineNo, now).ToList()
            }).ToList()
        };
    }

    /// <summary>The next departures from a stop, each run that still goes on from it.</summary>
    public StopPointWithDeparturesV4 Departures(int stopId, DateTime now, int count = 20)
    {
        var stop = Stop(stopId);
        var departures = Variants
            .Select(v => (v, i: v.Stops.IndexOf(stopId)))
            .Where(x => x.i >= 0 && x.i < x.v.Stops.Count - 1)
            .SelectMany(x => Trips(x.v, now.AddMinutes(-x.v.Minutes[x.i]), now.AddHours(6)).Select(t => (t, at: t.At(x.i))))
            .Where(x => x.at >= now).OrderBy(x => x.at).Take(count)
            .Select(x => new StopPointDepartureV4
            {
                IDGuid = $"{x.t.V.Line.LineNo}.{x.t.JourneyNo}.{x.t.Start:yyyyMMdd}",
                Line = ToLine(x.t),
                Area = x.t.V.Dir == 1 ? "A" : "B",
                DepartureDateTime = x.at,
                Deviations = DeviationsFor(x.t.V.Line.LineNo, now).ToList(),
                Notes = new List<Note>()
            }).ToList();
        return new StopPointWithDeparturesV4
        {
            Id = stop.Id, Name = stop.Name, Coordinate = new CoordinateV2(stop.Lat, stop.Lng),
            Areas = departures.Select(d => d.Area).Distinct().OrderBy(a => a).ToList(),
            Departures = departures
        };
    }

    /// <summary>Deviations in force at that time on a line.</summary>
    public IEnumerable<DeviationJsonV2> DeviationsFor(int lineNo, DateTime time) =>
        Deviations.Where(d => d.Scopes.Any(s => s.FromDateTime <= time && s.ToDateTime >= time && s.Lines.Any(l => l.LineNo == lineNo)));
}
