using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using MessagePack.Resolvers;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using PELVARA.PosRoi.DTO;
using PELVARA.PosRoi.DTO.SignalR;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Live vehicle positions for the map. The journeys or lines shown are subscribed to at the
    /// backend (<see cref="PosRoiOperations"/>); the positions then arrive from the live-position
    /// hub (SignalR with MessagePack) and are handed on through <see cref="DataReceived"/> with the
    /// line and departure of the vehicle's journey.
    /// </summary>
    public class RealtimeMapHelper
    {
        /// <summary>
        /// The hub method that carries one vehicle position.
        /// </summary>
        public const string DatagramMethod = "ReceiveJourneyDatagram";

        private static readonly Lazy<RealtimeMapHelper> _instance = new Lazy<RealtimeMapHelper>(() => new RealtimeMapHelper());
        public static RealtimeMapHelper Instance => _instance.Value;

        private readonly SemaphoreSlim _connectionLock = new SemaphoreSlim(1, 1);
        private readonly object _subscriptionLock = new object();
        private HubConnection _connection;

        /// <summary>
        /// The vehicles shown, by line number and journey number.
        /// </summary>
        private Dictionary<(int LineNo, int JourneyNo), VehicleJourney> _journeys = new Dictionary<(int, int), VehicleJourney>();
        private List<JourneyIdentifier> _subscribedJourneys = new List<JourneyIdentifier>();
        private List<int> _subscribedLines = new List<int>();

        /// <summary>
        /// The last position of each vehicle shown, by journey id, handed on again on resume.
        /// </summary>
        private Dictionary<long, RealtimeMapDataReceivedEventArgs> _lastPositions = new Dictionary<long, RealtimeMapDataReceivedEventArgs>();

        public event EventHandler<RealtimeMapDataReceivedEventArgs> DataReceived = delegate { };

        /// <summary>
        /// Raised when a journey is to be drawn on the map.
        /// </summary>
        public event EventHandler<JourneyCancellableEventArgs> NeedMapUpdateEventHandler = delegate { };

        private RealtimeMapHelper()
        {
        }

        /// <summary>
        /// Connects to the hub, asking the backend for its address first.
        /// </summary>
        public async Task ConnectAsync()
        {
            await _connectionLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (_connection != null && _connection.State != HubConnectionState.Disconnected)
                    return;

                if (_connection != null)
                    await _connection.DisposeAsync().ConfigureAwait(false);

                var negotiated = await PosRoiHubOperations.NegotiateAsync(await GetUserIdAsync().ConfigureAwait(false)).ConfigureAwait(false);
                _connection = new HubConnectionBuilder()
                    .WithUrl(negotiated.Url, options => options.AccessTokenProvider = () => Task.FromResult(negotiated.AccessToken))
                    .AddMessagePackProtocol(options => options.SerializerOptions = MessagePackSerializerOptions.Standard
                        .WithResolver(CompositeResolver.Create(GeneratedResolver.Instance, StandardResolver.Instance)))
                    .WithAutomaticReconnect()
                    .Build();
                _connection.On<JourneyDatagram>(DatagramMethod, OnDatagram);
                _connection.Reconnected += async _ => await ResumeAsync().ConfigureAwait(false);
                await _connection.StartAsync().ConfigureAwait(false);
            }
            finally
            {
                _connectionLock.Release();
            }
        }

        public async Task DisconnectAsync()
        {
            await _connectionLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (_connection != null && _connection.State != HubConnectionState.Disconnected)
                    await _connection.StopAsync().ConfigureAwait(false);
            }
            finally
            {
                _connectionLock.Release();
            }
        }

        /// <summary>
        /// Hands on the last known positions again (the map may be new), then subscribes again
        /// to what was shown, after the connection was lost or stopped.
        /// </summary>
        public async Task ResumeAsync()
        {
            List<JourneyIdentifier> journeys;
            List<int> lines;
            List<RealtimeMapDataReceivedEventArgs> positions;
            lock (_subscriptionLock)
            {
                journeys = _subscribedJourneys.ToList();
                lines = _subscribedLines.ToList();
                positions = _lastPositions.Values.ToList();
            }
            positions.ForEach(p => DataReceived.Invoke(this, p));
            var userId = await GetUserIdAsync().ConfigureAwait(false);
            if (journeys.Any())
                RaiseInitialPositions(await PosRoiOperations.SubscribeToJourneys(journeys, userId, CancellationToken.None).ConfigureAwait(false), CancellationToken.None);
            if (lines.Any())
                await PosRoiOperations.SubscribeToLines(lines, userId).ConfigureAwait(false);
        }

        /// <summary>
        /// Asks for the journey to be drawn, then shows its vehicles.
        /// </summary>
        public async Task UpdateMapAsync(Journey journey, CancellationToken ct)
        {
            if (journey == null) return;
            ct.ThrowIfCancellationRequested();
            NeedMapUpdateEventHandler.Invoke(this, new JourneyCancellableEventArgs(journey, ct));
            await SubscribeToJourneyAsync(journey, ct).ConfigureAwait(false);
        }

        /// <summary>
        /// Shows the vehicles of the journey's legs instead of what was shown before.
        /// </summary>
        public async Task SubscribeToJourneyAsync(Journey journey, CancellationToken ct)
        {
            var legs = (journey?.RouteLinks ?? new List<RouteLink>())
                .Where(r => r.Line != null && r.Line.LineNo > 0 && r.Line.JourneyNo > 0 && !r.IsCancelled && !(r.Line.TrafficType?.IsWalk ?? false))
                .ToList();
            if (!legs.Any())
                throw new TryingToSubscribeToJourneyWithZeroLinesException();

            var journeys = legs.ToDictionary(
                r => (r.Line.LineNo, r.Line.JourneyNo),
                r => new VehicleJourney(r.Line, r.DepartureDateTime, r.HasRealTimeDepartureDeviation, r.RealTimeDepartureDateTime));
            var identifiers = journeys.Keys.Select(k => new JourneyIdentifier { LineNo = k.LineNo, JourneyNo = k.JourneyNo }).ToList();

            await UnsubscribeFromAllJourneysAsync().ConfigureAwait(false);
            ct.ThrowIfCancellationRequested();

            lock (_subscriptionLock)
            {
                _journeys = journeys;
                _subscribedJourneys = identifiers;
            }
            var response = await PosRoiOperations.SubscribeToJourneys(identifiers, await GetUserIdAsync().ConfigureAwait(false), ct).ConfigureAwait(false);
            RaiseInitialPositions(response, ct);
        }

        /// <summary>
        /// Shows the vehicles of the lines departing from a stop instead of what was shown before.
        /// </summary>
        public async Task SubscribeToLinesAsync(List<LineWithDepartureDataModel> lines, CancellationToken ct)
        {
            var models = (lines ?? new List<LineWithDepartureDataModel>()).Where(l => l.Line != null && l.Line.LineNo > 0).ToList();
            if (!models.Any()) return;

            var journeys = new Dictionary<(int, int), VehicleJourney>();
            foreach (var model in models)
                journeys[(model.Line.LineNo, model.Line.JourneyNo)] = new VehicleJourney((Line)model.Line, model.DepartureDateTime, model.HasRealTimeDepartureDeviation, model.RealTimeDepartureDateTime);
            var lineNumbers = models.Select(m => m.Line.LineNo).Distinct().ToList();

            await UnsubscribeFromAllJourneysAsync().ConfigureAwait(false);
            ct.ThrowIfCancellationRequested();

            lock (_subscriptionLock)
            {
                _journeys = journeys;
                _subscribedLines = lineNumbers;
            }
            await PosRoiOperations.SubscribeToLines(lineNumbers, await GetUserIdAsync().ConfigureAwait(false)).ConfigureAwait(false);
        }

        /// <summary>
        /// Stops the vehicles of every journey and line shown; the vehicles and their positions
        /// are forgotten.
        /// </summary>
        public async Task UnsubscribeFromAllJourneysAsync()
        {
            List<JourneyIdentifier> journeys;
            List<int> lines;
            lock (_subscriptionLock)
            {
                journeys = _subscribedJourneys;
                lines = _subscribedLines;
                _journeys = new Dictionary<(int, int), VehicleJourney>();
                _subscribedJourneys = new List<JourneyIdentifier>();
                _subscribedLines = new List<int>();
                _lastPositions = new Dictionary<long, RealtimeMapDataReceivedEventArgs>();
            }
            if (!journeys.Any() && !lines.Any()) return;

            var userId = await GetUserIdAsync().ConfigureAwait(false);
            if (journeys.Any())
                await PosRoiOperations.UnSubscribeFromJourneysAsync(journeys, userId).ConfigureAwait(false);
            if (lines.Any())
                await PosRoiOperations.UnSubscribeFromLines(lines, userId).ConfigureAwait(false);
        }

        /// <summary>
        /// Forgets the last positions of the vehicles, once the map has removed them; the
        /// subscriptions stay.
        /// </summary>
        public void RemoveStoredData()
        {
            lock (_subscriptionLock)
            {
                _lastPositions = new Dictionary<long, RealtimeMapDataReceivedEventArgs>();
            }
        }

        /// <summary>
        /// The line and journey number in a journey id: its last nine digits hold the line
        /// (four digits) and the journey (five digits).
        /// </summary>
        public static (int LineNo, int JourneyNo) SplitJourneyId(long journeyId)
        {
            var lineAndJourney = journeyId % 1_000_000_000L;
            return ((int)(lineAndJourney / 100_000), (int)(lineAndJourney % 100_000));
        }

        /// <summary>
        /// Hands on a position of a vehicle shown; other positions are dropped.
        /// </summary>
        internal void OnDatagram(JourneyDatagram datagram)
        {
            if (datagram == null) return;
            var key = SplitJourneyId(datagram.Journey);
            VehicleJourney vehicle;
            lock (_subscriptionLock)
            {
                if (!_journeys.TryGetValue(key, out vehicle))
                {
                    // A line subscription sends every vehicle of the line; one without a
                    // departure of its own is shown with the line's first departure.
                    if (!_subscribedLines.Contains(key.LineNo)) return;
                    vehicle = _journeys.Where(j => j.Key.LineNo == key.LineNo).Select(j => j.Value).FirstOrDefault();
                    if (vehicle == null) return;
                }
            }
            var position = new RealtimeMapDataReceivedEventArgs(datagram, vehicle.Line, vehicle.DepartureDateTime, vehicle.HasRealTimeDepartureDeviation, vehicle.RealTimeDepartureDateTime);
            lock (_subscriptionLock)
            {
                _lastPositions[datagram.Journey] = position;
            }
            DataReceived.Invoke(this, position);
        }

        private void RaiseInitialPositions(IList<PELVARA.PosRoi.DTO.SignalR.Response.SubscribeToJourneysResponseV2> response, CancellationToken ct)
        {
            foreach (var journey in response ?? new List<PELVARA.PosRoi.DTO.SignalR.Response.SubscribeToJourneysResponseV2>())
            {
                if (ct.IsCancellationRequested || journey?.Journey == null) continue;
                var position = journey.Journey;
                OnDatagram(new JourneyDatagram
                {
                    Timestamp = position.Timestamp,
                    Journey = position.Journey,
                    Speed = position.Speed,
                    Heading = position.Heading,
                    Easting = position.Easting,
                    Northing = position.Northing,
                    Checksum = position.Checksum,
                    PositionQuality = position.PositionQuality
                });
            }
        }

        private static async Task<string> GetUserIdAsync()
        {
            return (await DeviceMetaDataService.Instance.GetDeviceIDAsync().ConfigureAwait(false)).ToString();
        }

        private class VehicleJourney
        {
            public VehicleJourney(Line line, DateTime departureDateTime, bool hasRealTimeDepartureDeviation, DateTime? realTimeDepartureDateTime)
            {
                Line = line;
                DepartureDateTime = departureDateTime;
                HasRealTimeDepartureDeviation = hasRealTimeDepartureDeviation;
                RealTimeDepartureDateTime = realTimeDepartureDateTime;
            }

            public Line Line { get; }
            public DateTime DepartureDateTime { get; }
            public bool HasRealTimeDepartureDeviation { get; }
            public DateTime? RealTimeDepartureDateTime { get; }
        }
    }
}
