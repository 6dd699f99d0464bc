/*
 * Registers this device's push handle with the backend so it can receive notifications, keeping
 * the registration id the backend returns for each bearer token. CreateOrUpdateRegistration first
 * moves any handle or id left in the platform's preferences into the repository. It then picks a
 * handle, either a new non-empty one, which it saves, or the stored one. It registers under the
 * anonymous bearer together with the watched lines from favorites, and then again, without lines,
 * under the bearer of the logged-in user if there is one. Subclasses supply the platform storage,
 * the build number and the device string. When a user's data is wiped, the registration kept for
 * that user's bearer is unregistered and deleted.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Utilities;
using System.Collections.Generic;

namespace PELVARA.App.Portable.Services
{
    public abstract class AbstractRemoteNotificationService : IRemoteNotificationService
    {
        /// <summary>
        /// Each constructor call overwrites this, so Instance returns the most recently constructed
        /// subclass, and it is null until one exists.
        /// </summary>
        static AbstractRemoteNotificationService _service;

        /// <summary>
        /// Computed on every read, so each registration calls GetDeviceString again.
        /// </summary>
        string _platform => GetDeviceString();

        public static IRemoteNotificationService Instance => _service;
        
        protected AbstractRemoteNotificationService()
        {
            // Subscribing at construction means every instance deletes the registration of a user
            // whose data is wiped.
            EventHandlerService.UserDataWiped += OnUserDataWiped;
            _service = this;
        }

        /// <summary>
        /// The handle and registration id that an older version kept in the platform's own
        /// preferences, and their removal once moved into the repository.
        /// </summary>
        protected abstract string GetNonMigratedHandle();
        protected abstract string GetNonMigratedRegistrationId();
        protected abstract void RemoveNonMigratedHandle();
        protected abstract void RemoveNonMigratedRegistrationId();

        /// <summary>
        /// The installed build number and the push platform's name, sent with each registration.
        /// </summary>
        protected abstract int GetBuildNumber();
        protected abstract string GetDeviceString();

        /// <summary>
        /// Passing null makes CreateOrUpdateRegistration fall back to the handle already stored in
        /// the repository.
        /// </summary>
        public Task CreateOrUpdateRegistration() => CreateOrUpdateRegistration(null);

        /// <summary>
        /// A null bearer token registers under the anonymous bearer, with the watched lines.
        /// </summary>
        public async Task<string?> RegisterDevice(string handle, string registrationId, bool registerLineWatcherNotifications, string? bearerToken)
        {
            // The anonymous token is looked up only when the caller passed null, and if the
            // repository has none either, BearerTokenMissing is thrown before any request is made.
            bearerToken ??= await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync().ConfigureAwait(false)
                ?? throw new BearerTokenMissing("Could not find anon token for registration");
            // The platform string comes from the subclass through _platform.
            return await RegisterDevice(handle, registrationId, registerLineWatcherNotifications, bearerToken, _platform).ConfigureAwait(false);
        }

        /// <summary>
        /// Moves the handle and the registration id (then kept for the anonymous bearer) from the
        /// platform's preferences into the repository, unless the repository already has its own.
        /// </summary>
        private async Task MigrateNonMigratedAsync()
        {
            var repository = StorageManager.Instance.NotificationRegistrationRepository;
            var handle = GetNonMigratedHandle();
            if (!string.IsNullOrEmpty(handle))
            {
                // A handle already in the repository takes precedence. The preference copy is
                // removed in either case, so each old value is migrated at most once.
                if (string.IsNullOrEmpty(await repository.GetHandle())) await repository.SaveHandle(handle);
                RemoveNonMigratedHandle();
            }

            var registrationId = GetNonMigratedRegistrationId();
            var anonymousToken = await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync();
            // The old id can only be stored when there is an anonymous token to key it under, so
            // without one the preference copy stays for a later call.
            if (!string.IsNullOrEmpty(registrationId) && anonymousToken != null)
            {
                if (string.IsNullOrEmpty(await repository.GetRegistrationId(anonymousToken))) await repository.SaveRegistrationId(anonymousToken, registrationId);
                RemoveNonMigratedRegistrationId();
            }
        }
        
        /// <summary>
        /// The handler is async void. Failures inside the delete are caught and reported by
        /// DeleteRegistrationForToken itself.
        /// </summary>
        private async void OnUserDataWiped(object sender, UserDataWipedUserNotificationEventArgs e)
        {
            var bearer = await StorageManager.Instance.BearerRepository.GetBearerForUserAsync(e.UserID);
            // A wiped user with no bearer or no token has no registration key, so there is nothing
            // to unregister.
            if (bearer == null || bearer.Token == null) return;

            await DeleteRegistrationForToken(bearer.Token);
        }
           
        public async Task CreateOrUpdateRegistration(string? newHandle = null)
        {
            try
            {
                // Migration runs first so that the handle and the anonymous registration id read
                // below include values that still sat in preferences.
                await MigrateNonMigratedAsync();
                // A null or empty newHandle makes SaveHandleIfHandleNotNull return null, so the
                // stored handle is used instead. For example, with "" and a stored handle "h1",
                // the device registers with "h1".
                var handle = await SaveHandleIfHandleNotNull(newHandle) ?? await StorageManager.Instance.NotificationRegistrationRepository.GetHandle();
                // This exception is caught below and reported as a
                // RemoteNotificationHandleIsNullException rather than rethrown.
                if (string.IsNullOrEmpty(handle)) throw new ArgumentNullException($"Cannot create or update device registration with empty device handle. newHandle={newHandle} and handle={handle}");
                // The anonymous registration comes first, and if it throws, the logged-in
                // registration below is skipped.
                await RegisterAnonymousDevice(handle, _platform);
                
                // Without a user, only the anonymous registration is made.
                var userIdOrCustomerGUID = (await BellaUserHelper.Instance.GetUserAsync(false))?.UserId;
                if (userIdOrCustomerGUID != null) await RegisterLoggedInDevice(handle, userIdOrCustomerGUID, _platform); 
            }
            catch (ServiceCallFailedException) { /* Silent */ }
            catch (ArgumentNullException ex)
            {
                const string msg = "Remote notification handle should not be null!";
                DiagnosticManager.Instance.SendException(typeof(AbstractRemoteNotificationService), msg, new RemoteNotificationHandleIsNullException(msg, ex), false, nameof(CreateOrUpdateRegistration));
            }
            catch (Exception ex)
            {
                DiagnosticManager.Instance.SendException(typeof(AbstractRemoteNotificationService), "Unexpected error occured when trying to CreateOrUpdateRegistration", ex, false, nameof(CreateOrUpdateRegistration));
            }
        }

        /// <summary>
        /// Registers under the user's own bearer without watched lines, sending the id stored for
        /// that bearer (empty if there is none).
        /// </summary>
        private async Task RegisterLoggedInDevice(string handle, string userIdOrCustomerGUID, string platform)
        {
            var bearerToken = await StorageManager.Instance.BearerRepository.GetBearerTokenForUserAsync(userIdOrCustomerGUID).ConfigureAwait(false);
            if (bearerToken == null) throw new BearerTokenMissing($"Could not find logged in bearerToken for user {userIdOrCustomerGUID} with handle {handle}");
            var currentRegistrationId = await StorageManager.Instance.NotificationRegistrationRepository.GetRegistrationId(bearerToken);

            var responseRegistrationId = await RegisterDevice(handle, currentRegistrationId, false, bearerToken, platform).ConfigureAwait(false);
            // Only a non-empty returned id replaces the stored one, so an empty response keeps the
            // previous id for this bearer.
            if (!string.IsNullOrEmpty(handle) && !string.IsNullOrEmpty(responseRegistrationId))
            {
                await StorageManager.Instance.NotificationRegistrationRepository.SaveRegistrationId(bearerToken, responseRegistrationId).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Same flow as RegisterLoggedInDevice but under the anonymous bearer, and with watched
        /// lines included.
        /// </summary>
        private async Task RegisterAnonymousDevice(string handle, string platform)
        {
            var bearerToken = await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync().ConfigureAwait(false);
            if (bearerToken == null) throw new BearerTokenMissing("Could not found anon token for handle handle");
            var currentRegistrationId = await StorageManager.Instance.NotificationRegistrationRepository.GetRegistrationId(bearerToken);
            
            var responseRegistrationId = await RegisterDevice(handle, currentRegistrationId, true, bearerToken, platform);
            if (!string.IsNullOrEmpty(handle) && !string.IsNullOrEmpty(responseRegistrationId))
            {
                await StorageManager.Instance.NotificationRegistrationRepository.SaveRegistrationId(bearerToken, responseRegistrationId).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The flag decides whether the favorites' watched lines are sent. Without it, an empty
        /// list goes with the request.
        /// </summary>
        public async Task<string> RegisterDevice(string handle, string? registrationId, bool registerLineWatcherNotifications, string bearerToken, string platform)
        {
            var lines = new List<WatchedLine>();
            if (registerLineWatcherNotifications)
            {
                var favorites = await StorageManager.Instance.Favorites.AllAsync();
                await FavoriteService.PopulateFavoritesWithLines(favorites);
                // Flattens the watched lines of every line watcher across all favorites.
                // Duplicates are then filtered out by FavoriteHelper.
                var favoriteLinesFromStorage = favorites.SelectMany(ds => ds.LineWatchers.SelectMany(dsl => dsl.WatchedLines)).ToList();
                lines = FavoriteHelper.Instance.FilterAsUniqueWatchedLines(favoriteLinesFromStorage);
            }

            // A null id is sent as an empty string, and the build number is read again on each
            // call.
            var response = await DeviceOperations.RegisterDeviceForNotifications(registrationId ?? "", handle, bearerToken, platform, GetBuildNumber(), lines);
            return response.RegistrationId;
        }

        /// <summary>
        /// The remote unregister runs only for a non-empty stored id. The local id is deleted
        /// afterwards, so if the unregister throws, the local id is kept and the error is reported
        /// instead of thrown.
        /// </summary>
        public async Task DeleteRegistrationForToken(string bearerToken) {
            try
            {
                var registrationID = await StorageManager.Instance.NotificationRegistrationRepository.GetRegistrationId(bearerToken);
                if (registrationID != null && registrationID != "") await DeviceOperations.UnRegisterDeviceForNotifications(registrationID);
                await StorageManager.Instance.NotificationRegistrationRepository.DeleteRegistrationId(bearerToken);
            }
            catch (Exception ex)
            {
                DiagnosticManager.Instance.SendException(typeof(AbstractRemoteNotificationService), "Unregistration faild", ex, false, nameof(DeleteRegistrationForToken));
            }
        }

        /// <summary>
        /// Returns null for a null or empty handle so the caller's ?? can fall back to the stored
        /// handle.
        /// </summary>
        private async Task<string> SaveHandleIfHandleNotNull(string? handle)
        {
            if (!string.IsNullOrEmpty(handle))
            {
                await StorageManager.Instance.NotificationRegistrationRepository.SaveHandle(handle).ConfigureAwait(false);
                return handle;
            }

            return null;
        }
    }
}
