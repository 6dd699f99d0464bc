using Microsoft.Maui.Networking;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Services;

/// <summary>
/// Follows the device's connectivity and, on each change, pings the backend to learn whether it
/// can be reached.
/// </summary>
public class NetworkService
{
    private static NetworkService _instance;
    public static NetworkService Instance
    {
        get { return _instance ?? (_instance = new NetworkService()); }
    }

    private NetworkService()
    {
    }

    /// <summary>
    /// The result of the last ping; false until a ping has answered.
    /// </summary>
    public bool HasBackendConnection { get; private set; }

    public void SubscribeNetworkEvent()
    {
        Connectivity.ConnectivityChanged += OnConnectivityChanged;
        _ = UpdateBackendConnectionAsync();
    }

    public void UnsubscribeNetworkEvent()
    {
        Connectivity.ConnectivityChanged -= OnConnectivityChanged;
    }

    private async void OnConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
    {
        await UpdateBackendConnectionAsync();
    }

    /// <summary>
    /// Without network access the backend counts as unreachable without a ping.
    /// </summary>
    private async Task<bool> UpdateBackendConnectionAsync()
    {
        bool connected;
        try
        {
            connected = Connectivity.NetworkAccess != NetworkAccess.None && await UtilityOperations.Ping().ConfigureAwait(false);
        }
        catch (Exception)
        {
            connected = false;
        }

        HasBackendConnection = connected;
        return connected;
    }
}
