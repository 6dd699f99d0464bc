/*
 * Derives a per-device key by computing HMAC-SHA256, under the given derivation key, over the
 * base64url-decoded device id followed by the UTF-8 bytes of the key id.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.Linq;
using System.Text;

namespace BoB.MTB
{
    public static class DeviceKeyGenerator
    {
        public static SymmetricSecurityKey Kdf(string deviceId, string keyId, SymmetricSecurityKey keyDeriviationKey, int size = 128)
        {
            var did = Base64UrlEncoder.DecodeBytes(deviceId);
            var kid = Encoding.UTF8.GetBytes(keyId);
            var key = did.Concat(kid).ToArray();
            var prov = keyDeriviationKey.CryptoProviderFactory.CreateForSigning(keyDeriviationKey, "HS256");
            var signature = prov.Sign(key);

            // The default size of 128 keeps the first 16 of the 32 MAC bytes, while sizes of 256
            // or more keep all 32.
            if (size < 256)
                Array.Resize(ref signature, size / 8);

            return new SymmetricSecurityKey(signature);
        }
    }
}
