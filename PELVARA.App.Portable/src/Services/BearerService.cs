using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Services;

/// <summary>
/// The device's bearers: the tokens its tickets are issued to. One anonymous bearer per install
/// and one per user that logged in on the device, kept in the BearerRepository.
/// </summary>
public static class BearerService
{
    /// <summary>
    /// Makes the anonymous bearer on a start without one. An install from before bearers passes its
    /// legacy device id, which becomes the anonymous token so tickets issued to it stay usable.
    /// After an upgrade, a logged-in user without a bearer gets one and claims it.
    /// </summary>
    public static async Task CreateBearersIfNeededAsync(bool isAppUpgradedSinceLastLaunch, string? deviceId)
    {
        var repository = StorageManager.Instance.BearerRepository;
        if (await repository.GetAnonymousBearerTokenAsync().ConfigureAwait(false) == null)
        {
            var token = string.IsNullOrEmpty(deviceId) ? NewToken() : deviceId;
            await repository.SaveAsync(new Bearer(Bearer.AnonymousUserId, token)).ConfigureAwait(false);
        }

        if (!isAppUpgradedSinceLastLaunch) return;

        var user = await BellaUserHelper.Instance.GetFromStorageAsync().ConfigureAwait(false);
        if (user.IsVerified() && await repository.GetBearerForUserAsync(user!.UserId).ConfigureAwait(false) == null)
        {
            var bearer = await GetOrSaveNewBearerForUser(user.UserId).ConfigureAwait(false);
            await BearerOperations.ClaimBearerAsync(user, bearer).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// The user's bearer, made and stored when the user has none yet.
    /// </summary>
    public static async Task<Bearer> GetOrSaveNewBearerForUser(string userId)
    {
        var repository = StorageManager.Instance.BearerRepository;
        var bearer = await repository.GetBearerForUserAsync(userId).ConfigureAwait(false);
        if (bearer != null) return bearer;

        bearer = new Bearer(userId, NewToken());
        await repository.SaveAsync(bearer).ConfigureAwait(false);
        return bearer;
    }

    /// <summary>
    /// Whether the token is one of the device's bearers for the user (or the anonymous one); a
    /// ticket with another token cannot be used on this device.
    /// </summary>
    public static async Task<bool> VerifyTokenExists(string? userId, string token)
    {
        if (string.IsNullOrEmpty(token)) return false;
        var tokens = await StorageManager.Instance.BearerRepository.GetTokens(userId).ConfigureAwait(false);
        return tokens.Contains(token);
    }

    /// <summary>
    /// Sends the device's metadata for each of its bearers. Failures are reported, never thrown,
    /// as the screens call this without waiting.
    /// </summary>
    public static async Task UpdateBearerMetadataAsync(DeviceMetadata metadata)
    {
        try
        {
            var user = await BellaUserHelper.Instance.GetUserAsync(true).ConfigureAwait(false);
            var userId = user.IsVerified() ? user!.UserId : null;
            foreach (var token in await StorageManager.Instance.BearerRepository.GetTokens(userId).ConfigureAwait(false))
            {
                await BearerOperations.RegisterBearerMetaData(token, metadata.ToDictionary()).ConfigureAwait(false);
            }
        }
        catch (ServiceCallFailedException)
        {
            // No connection: the metadata goes out on the next start.
        }
        catch (Exception e)
        {
            AnalyticsHelper.Instance.SendException(typeof(BearerService), "Could not update bearer metadata", e, false, nameof(UpdateBearerMetadataAsync));
        }
    }

    private static string NewToken() => Guid.NewGuid().ToString("N");
}
