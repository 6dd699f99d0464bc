/*
 * Creates or updates remote push registration with or without a handle, registers a device
 * returning a nullable string, and deletes registration for an optional bearer token.
 */
namespace PELVARA.App.Portable.Utilities;

public interface IRemoteNotificationService
{
    Task CreateOrUpdateRegistration();
    Task CreateOrUpdateRegistration(string handle);
    Task<string?> RegisterDevice(string handle, string registrationId, bool registerLineWatcherNotifications, string? bearerToken);
    Task DeleteRegistrationForToken(string? bearerToken);
}
