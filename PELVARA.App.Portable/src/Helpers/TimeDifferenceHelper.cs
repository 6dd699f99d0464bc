namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// Keeps the difference between the device clock and the backend clock, learned from the Date
/// header of every backend response, so tickets, signed requests and timers follow the server's
/// time even when the device clock is wrong.
/// </summary>
public class TimeDifferenceHelper
{
    private static TimeDifferenceHelper _instance;
    public static TimeDifferenceHelper Instance
    {
        get { return _instance ?? (_instance = new TimeDifferenceHelper()); }
    }

    private static TimeDifferenceHandler _handler;

    private TimeDifferenceHelper()
    {
    }

    /// <summary>
    /// Server time minus device time; zero until a response with a Date header has been seen.
    /// </summary>
    public TimeSpan TimeDifference { get; private set; } = TimeSpan.Zero;

    /// <summary>
    /// The device's UTC time corrected by the last known difference to the server.
    /// </summary>
    public DateTime GetDateTimeUtcNowAdjusted => DateTime.UtcNow + TimeDifference;

    /// <summary>
    /// The handler the REST client sends through. The same handler is handed out until
    /// createNewHandler asks for a fresh one (after a client reset); the learned difference is kept.
    /// </summary>
    public static HttpClientHandler HttpClientHandler(bool createNewHandler)
    {
        if (_handler == null || createNewHandler)
            _handler = new TimeDifferenceHandler(Instance);
        return _handler;
    }

    /// <summary>
    /// Takes the server's Date (whole seconds) against the midpoint of the request's round trip on
    /// the device clock. Differences within the Date header's one-second resolution are ignored.
    /// </summary>
    internal void UpdateTimeDifference(DateTimeOffset serverDate, DateTime sentUtc, DateTime receivedUtc)
    {
        var deviceMidpoint = sentUtc + TimeSpan.FromTicks((receivedUtc - sentUtc).Ticks / 2);
        var difference = serverDate.UtcDateTime - deviceMidpoint;
        TimeDifference = difference.Duration() < TimeSpan.FromSeconds(1) ? TimeSpan.Zero : difference;
    }

    /// <summary>
    /// Reads the Date header of each response and passes it to the helper.
    /// </summary>
    private class TimeDifferenceHandler : HttpClientHandler
    {
        private readonly TimeDifferenceHelper _helper;

        public TimeDifferenceHandler(TimeDifferenceHelper helper)
        {
            _helper = helper;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var sent = DateTime.UtcNow;
            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            var received = DateTime.UtcNow;

            if (response.Headers.Date is DateTimeOffset serverDate)
                _helper.UpdateTimeDifference(serverDate, sent, received);

            return response;
        }
    }
}
