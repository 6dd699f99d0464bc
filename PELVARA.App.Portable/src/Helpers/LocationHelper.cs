using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using Location = PELVARA.App.Portable.Business.Entities.Location;

namespace PELVARA.App.Portable.Helpers;

/// <summary>
/// The device's position for "my position" searches and the map. Without location permission
/// GetLocationAsync throws PermissionException, without any position FeatureNotEnabledException.
/// </summary>
public class LocationHelper : ILocationHelper
{
    private static LocationHelper _instance;
    public static LocationHelper Instance
    {
        get { return _instance ?? (_instance = new LocationHelper()); }
    }

    /// <summary>
    /// Raised when a read position differs from the one before.
    /// </summary>
    public event EventHandler ContentUpdatedEventHandler = delegate { };

    private Location? _lastLocation;

    private LocationHelper()
    {
    }

    public async Task<bool> LocationPermissionsGrantedAsync()
    {
        return await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>().ConfigureAwait(false) == PermissionStatus.Granted;
    }

    /// <summary>
    /// A fresh fix of medium accuracy, or the last known one when no fix comes.
    /// </summary>
    public async Task<Location?> GetLocationAsync()
    {
        if (!await LocationPermissionsGrantedAsync().ConfigureAwait(false))
            throw new PermissionException("Location permission is not granted");

        var position = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10))).ConfigureAwait(false)
                       ?? await Geolocation.GetLastKnownLocationAsync().ConfigureAwait(false);
        if (position == null)
            return _lastLocation ?? throw new FeatureNotEnabledException("No position is available");

        var location = new Location
        {
            Latitude = position.Latitude,
            Longitude = position.Longitude,
            Registered = position.Timestamp.UtcDateTime
        };

        var moved = _lastLocation == null || _lastLocation.Latitude != location.Latitude || _lastLocation.Longitude != location.Longitude;
        _lastLocation = location;
        if (moved)
            ContentUpdatedEventHandler?.Invoke(this, EventArgs.Empty);

        return location;
    }
}
