using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.App.Portable.Services
{
    /// <summary>
    /// The device keys that sign a bearer's tickets when they are shown. A key is fetched from the
    /// backend once and kept until it expires.
    /// </summary>
    public class BearerTicketKeyInfoService
    {
        private static readonly Lazy<BearerTicketKeyInfoService> _instance = new Lazy<BearerTicketKeyInfoService>(() => new BearerTicketKeyInfoService());
        public static BearerTicketKeyInfoService Instance => _instance.Value;

        /// <summary>
        /// A key is fetched anew this long before it expires.
        /// </summary>
        private static readonly TimeSpan RenewBeforeExpiry = TimeSpan.FromMinutes(5);

        private readonly ConcurrentDictionary<string, DeviceKeyResponse> _keys = new ConcurrentDictionary<string, DeviceKeyResponse>();

        private BearerTicketKeyInfoService()
        {
        }

        public async Task<DeviceKeyResponse> GetBearerTicketKeyInfoAsync(string bearerToken)
        {
            if (string.IsNullOrEmpty(bearerToken)) throw new ArgumentException("A ticket needs its bearer token to be signed", nameof(bearerToken));

            if (_keys.TryGetValue(bearerToken, out var key) && IsValid(key))
                return key;

            key = await BearerOperations.GetKeyForBearerAsync(bearerToken).ConfigureAwait(false);
            _keys[bearerToken] = key;
            return key;
        }

        private static bool IsValid(DeviceKeyResponse key)
        {
            var expires = DateTimeOffset.FromUnixTimeSeconds(key.ExpireTimestamp).UtcDateTime;
            return expires - RenewBeforeExpiry > TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        }
    }
}
