namespace PELVARA.PosRoi.DTO.SignalR.Response
{
    /// <summary>
    /// Returned to clients before they connect to the SignalR hub.
    /// </summary>
    public class NegotiateResponse
    {
        /// <summary>
        /// url for signalr hub
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// access_token for signalr hub
        /// </summary>
        public string AccessToken { get; set; }
    }
}
