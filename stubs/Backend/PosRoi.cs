// Backend stand-in: live vehicle positions: the subscription paths, the negotiate path and the SignalR hub (MessagePack) fed from the timetable.
using Microsoft.AspNetCore.SignalR;
using PELVARA.Api.DTO.Error;
using PELVARA.PosRoi.DTO;
using PELVARA.PosRoi.DTO.SignalR;
using PELVARA.PosRoi.DTO.SignalR.Request;
using PELVARA.PosRoi.DTO.SignalR.Response;

namespace PELVARA.Backend;

/// <summary>
/// The live-position hub. A client connects with the access token that api/v2/posroi/negotiate gave
/// for its user id, and then gets "ReceiveJourneyDatagram" messages for the journeys and lines that
/// user id subscribed to.
/// </summary>
public sealed class PosRoiHub(State state) : Hub
{
    public const string Path = "/hubs/posroi";
    public const string DatagramMethod = "ReceiveJourneyDatagram";

    public override async Task OnConnectedAsync()
    {
        var http = Context.GetHttpContext();
        var token = http?.Request.Query["access_token"].ToString();
        if (string.IsNullOrEmpty(token)) token = http?.Request.Headers.Authorization.ToString().Replace("Bearer ", "");
        string? userId;
        lock (state) userId = state.HubTokens.GetValueOrDefault(token ?? "");
        if (userId == null)
        {
            Context.Abort();
            return;
        }
        await Groups.AddToGroupAsync(Context.ConnectionId, userId);
        await base.OnConnectedAsync();
    }
}

/// <summary>Computes vehicle positions from the timetable: each running trip is placed between its stops by the clock.</summary>
public static class PosRoi
{
    /// <summary>The journey id of a run: a seven-digit prefix, the line (four digits) and the journey number (five).</summary>
    public static long JourneyId(int lineNo, int journeyNo) =>
        new JourneyIdentifier { LineNo = lineNo, JourneyNo = journeyNo }.TryConvertToJourneyGid("9015001", out var gid) ? long.Parse(gid) : 0;

    public static void Map(WebApplication app, State s)
    {
        app.Get("/api/v2/posroi/negotiate", http =>
        {
            var userId = http.Request.Query["userId"].ToString();
            if (string.IsNullOrWhiteSpace(userId)) throw Api.Error(BackendErrorCode.ValidationError, "A user id is needed.");
            var token = State.NewToken();
            s.HubTokens[token] = userId;
            return new NegotiateResponse { Url = $"{http.Request.Scheme}://{http.Request.Host}{PosRoiHub.Path}", AccessToken = token };
        });
        app.Post<SubscribeToJourneysRequestV2>("/api/v2/posroi/journey/subscribe", Auth.Signed, c =>
        {
            var now = DateTime.UtcNow;
            return (c.Payload.Journeys ?? new List<JourneyIdentifier>())
                .Select(j => (j, trip: s.Timetable.CurrentTrip(j.LineNo, j.JourneyNo, now))).Where(x => x.trip != null)
                .Select(x =>
                {
                    Subscriptions(s, c.Payload.UserId).Journeys.Add((x.j.LineNo, x.j.JourneyNo));
                    return new SubscribeToJourneysResponseV2 { Identifier = x.j, Journey = Position(s.Timetable, x.trip!, now) };
                }).ToList();
        });
        app.Post<UnsubscribeFromJourneysRequestV2>("/api/v2/posroi/journey/unsubscribe", Auth.Signed,
            c => (c.Payload.Journeys ?? new List<JourneyIdentifier>()).Where(j => Subscriptions(s, c.Payload.UserId).Journeys.Remove((j.LineNo, j.JourneyNo))).ToList());
        app.Post<SubscribeToLinesRequest>("/api/v2/posroi/line/subscribe", Auth.Signed, c =>
        {
            var accepted = (c.Payload.Lines ?? new List<int>()).Where(l => s.Timetable.Lines.Any(x => x.LineNo == l)).ToList();
            Subscriptions(s, c.Payload.UserId).Lines.UnionWith(accepted);
            return accepted;
        });
        app.Post<UnsubscribeFromLinesRequest>("/api/v2/posroi/line/unsubscribe", Auth.Signed,
            c => (c.Payload.Lines ?? new List<int>()).Where(l => Subscriptions(s, c.Payload.UserId).Lines.Remove(l)).ToList());
    }

    private static (HashSet<(int Line, int Journey)> Journeys, HashSet<int> Lines) Subscriptions(State s, string? userId)
    {
        if (string.IsNullOrWhiteSpace(userId)) throw Api.Error(BackendErrorCode.ValidationError, "A user id is needed.");
        if (!s.PosRoi.TryGetValue(userId, out var subs))
            s.PosRoi[userId] = subs = (new HashSet<(int, int)>(), new HashSet<int>());
        return subs;
    }

    /// <summary>The positions due to each subscribing user id now: its journeys that run, and every running trip of its lines.</summary>
    public static List<(string UserId, JourneyDatagram Datagram)> Due(State s, DateTime now)
    {
        var t = s.Timetable;
        return s.PosRoi.SelectMany(sub =>
        {
            var trips = sub.Value.Journeys.Select(j => t.CurrentTrip(j.Line, j.Journey, now))
                .Concat(t.Variants.Where(v => sub.Value.Lines.Contains(v.Line.LineNo))
                    .SelectMany(v => t.Trips(v, now.AddMinutes(-v.Minutes[^1]), now.AddMinutes(10))));
            return trips.Select(trip => trip == null ? null : Position(t, trip, now)).Where(p => p != null)
                .DistinctBy(p => p!.Journey).Select(p => (sub.Key, Plain(p!)));
        }).ToList();
    }

    /// <summary>Where a trip's vehicle is now: waiting at its first stop up to ten minutes before it leaves, then moving from stop to stop; null when it does not run.</summary>
    public static JourneyDatagramExtended? Position(Timetable t, Trip trip, DateTime now)
    {
        if (now < trip.Start.AddMinutes(-10) || now > trip.End) return null;
        var stops = trip.V.Stops;
        var next = Enumerable.Range(0, stops.Count).First(i => trip.At(i) >= now);
        var prev = Math.Max(next - 1, 0);
        StopData a = t.Stop(stops[prev]), b = t.Stop(stops[next]);
        var span = (trip.At(next) - trip.At(prev)).TotalSeconds;
        var f = span <= 0 ? 0 : (now - trip.At(prev)).TotalSeconds / span;
        var lat = a.Lat + (b.Lat - a.Lat) * f;
        var lng = a.Lng + (b.Lng - a.Lng) * f;
        var ahead = next == 0 ? t.Stop(stops[1]) : b;
        var dy = ahead.Lat - a.Lat;
        var dx = (ahead.Lng - a.Lng) * Math.Cos(a.Lat * Math.PI / 180);
        var km = Math.Sqrt(dx * dx + dy * dy) * 111.2;
        var journey = JourneyId(trip.V.Line.LineNo, trip.JourneyNo);
        // PositionQuality is always Simulated and Next.DelayInSeconds always zero here, because
        // the position is placed by the clock between timetable stops; a feed from the vehicles
        // themselves would carry measured positions and real delays.
        var d = new JourneyDatagramExtended
        {
            Timestamp = now, Journey = journey,
            Speed = next == 0 || span <= 0 ? 0 : (int)Math.Round(km / (span / 3600)),
            Heading = (int)Math.Round((Math.Atan2(dx, dy) * 180 / Math.PI + 360) % 360),
            Easting = lng, Northing = lat, PositionQuality = PositionQuality.Simulated,
            State = next == 0 ? JourneyState.AtOrigin : JourneyState.NormalProgress,
            DestinationName = t.Stop(stops[^1]).Name, LineDesignation = trip.V.Line.LineNo,
            Start = new StartStopInfo { Id = stops[0], EarliestDepartureTime = trip.Start },
            Previous = new PreviousStopInfo { Id = a.Id, EarliestDepartureTime = trip.At(prev) },
            Next = new NextStopInfo
            {
                Id = b.Id, State = next == 0 ? NextStopDepartureState.AtStop : NextStopDepartureState.Expected,
                LatestArrivalTime = trip.At(next), EarliestDepartureTime = trip.At(next), DelayInSeconds = 0
            },
            PreviousStopQuay = a.Area, NextStopQuay = b.Area
        };
        d.Checksum = (int)(journey ^ now.Ticks ^ BitConverter.DoubleToInt64Bits(lat) ^ BitConverter.DoubleToInt64Bits(lng));
        return d;
    }

    private static JourneyDatagram Plain(JourneyDatagramExtended d) => new()
    {
        Timestamp = d.Timestamp, Journey = d.Journey, Speed = d.Speed, Heading = d.Heading, Easting = d.Easting,
        Northing = d.Northing, Checksum = d.Checksum, PositionQuality = d.PositionQuality
    };
}

/// <summary>Sends each subscribing user id's vehicle positions to its hub connections every two seconds.</summary>
public sealed class PositionFeed(State state, IHubContext<PosRoiHub> hub) : BackgroundService
{
    protected override async Task ExecuteAsync(CancellationToken ct)
    {
        using var timer = new PeriodicTimer(TimeSpan.FromSeconds(2));
        while (await timer.WaitForNextTickAsync(ct))
        {
            List<(string UserId, JourneyDatagram Datagram)> due;
            lock (state) due = PosRoi.Due(state, DateTime.UtcNow);
            foreach (var (userId, datagram) in due)
                await hub.Clients.Group(userId).SendAsync(PosRoiHub.DatagramMethod, datagram, ct);
        }
    }
}
