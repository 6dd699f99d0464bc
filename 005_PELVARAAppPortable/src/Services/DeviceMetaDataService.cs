using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Services;

/// <summary>
/// The device's identity for the backend: a device id made once and kept in secure storage, and
/// the app version.
/// </summary>
public class DeviceMetaDataService
{
    private const string DeviceIdKey = "DeviceId";

    private static DeviceMetaDataService _instance;
    public static DeviceMetaDataService Instance
    {
        get { return _instance ?? (_instance = new DeviceMetaDataService()); }
    }

    private Guid? _deviceId;
    private readonly SemaphoreSlim _semaphore = new(1, 1);

    private DeviceMetaDataService()
    {
    }

    /// <summary>
    /// The installed app's version, e.g. "2.4.1".
    /// </summary>
    public string AppVersion => AppInfo.VersionString;

    /// <summary>
    /// The stored device id; on the first call of an install a new one is made and stored. A stored
    /// value that is not a Guid is replaced.
    /// </summary>
    public async Task<Guid> GetDeviceIDAsync()
    {
        if (_deviceId.HasValue) return _deviceId.Value;

        await _semaphore.WaitAsync().ConfigureAwait(false);
        try
        {
            if (_deviceId.HasValue) return _deviceId.Value;

            var stored = await SecureStorageHelper.GetAsync(DeviceIdKey, true).ConfigureAwait(false);
            if (!Guid.TryParse(stored, out var deviceId))
            {
                deviceId = Guid.NewGuid();
                await SecureStorageHelper.SetAsync(DeviceIdKey, deviceId.ToString(), true).ConfigureAwait(false);
            }

            _deviceId = deviceId;
            return deviceId;
        }
        finally
        {
            _semaphore.Release();
        }
    }
}
