using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace PELVARA.App.Portable.Services;

/// <summary>
/// The device's identity for the backend: a device id made once per install and kept in a file in
/// the app's data folder (secure storage is cleared on the first launch, after the first syncs have
/// sent the id), and the app version.
/// </summary>
public class DeviceMetaDataService
{
    private const string DeviceIdFileName = "deviceid";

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

            var path = Path.Combine(FileSystem.AppDataDirectory, DeviceIdFileName);
            var stored = File.Exists(path) ? await File.ReadAllTextAsync(path).ConfigureAwait(false) : null;
            if (!Guid.TryParse(stored, out var deviceId))
            {
                deviceId = Guid.NewGuid();
                await File.WriteAllTextAsync(path, deviceId.ToString()).ConfigureAwait(false);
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
