/*
 * Builds Base64 HMAC-SHA384 checksums over a header's Signature() text and, optionally, a
 * JSON-serialised request payload. Each HMAC digest is 48 bytes, which encodes to 64 Base64
 * characters. Parts are joined with "." in a fixed order, and payloads go through JsonConvert with
 * default settings. The other side can only match a checksum if it rebuilds exactly the same
 * string.
 */
using System;
using System.Text;
using PELVARA.Api.DTO;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.Bella;
using Newtonsoft.Json;
using SshNet.Security.Cryptography;

namespace PELVARA.App.Portable.Utilities
{
    public static class SecurityChecksum
    {
        /// <summary>
        /// Key read once from Constants when the class is initialised; it is used by the header and
        /// signed-request checksums, but not by the Bella one.
        /// </summary>
        private static string HK = Constants.Instance.ChecksumSecret;

        public static string ComputeBellaChecksum<T>(SignableHeaderV1 header, string secret, BellaRequest<T> request)
        {
            // The Bella checksum is keyed with the caller's secret rather than HK.
            var key = Encoding.UTF8.GetBytes(secret);
            var hmac = new HMACSHA384(key);

            var valueFromHeader = header.Signature();

            // Signs "{signature}.{UserId}.{payload JSON}" as UTF-8 bytes.
            return Convert.ToBase64String(
                hmac.ComputeHash(
                    Encoding.UTF8.GetBytes($"{valueFromHeader}.{request.UserId}.{JsonConvert.SerializeObject(request.Payload)}")));
        }

        public static string ComputeHeaderChecksum(SignableHeaderV1 header)
        {
            var key = Encoding.UTF8.GetBytes(HK);
            var hmac = new HMACSHA384(key);

            var checksum = hmac.ComputeHash(Encoding.UTF8.GetBytes(header.Signature()));

            return Convert.ToBase64String(checksum);
        }

        public static string ComputeChecksum<T>(SignableHeaderV1 header, SignedRequest<T> signedRequest)
        {
            var key = Encoding.UTF8.GetBytes(HK);
            var hmac = new HMACSHA384(key);

            var valueFromHeader = header.Signature();
            // Signs "{signature}.{payload JSON}", which is the Bella layout without the user id.
            var checksum = hmac.ComputeHash(
                Encoding.UTF8.GetBytes(valueFromHeader + "." +
                                       JsonConvert.SerializeObject(signedRequest.Payload)));

            return Convert.ToBase64String(checksum);
        }
    }
}
