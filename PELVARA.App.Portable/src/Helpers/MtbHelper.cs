using System;
using System.Threading.Tasks;
using BoB.MTB;
using Microsoft.IdentityModel.Tokens;
using PELVARA.Bob.DTO.Bella;
using ZXing.Common;
using AztecEncoder = ZXing.Aztec.Internal.Encoder;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// The code shown for an active ticket: the ticket's bundle from the issuer, signed by the
    /// device with the bearer's device key and the current time, as an Aztec symbol of the
    /// compressed bundle.
    /// </summary>
    public static class MtbHelper
    {
        public const string DeviceSignatureAlgorithm = "HS256-128";

        /// <summary>
        /// Signs the ticket's bundle (base64url, as the backend issues it) with the device key
        /// and returns the Aztec matrix, one module per cell.
        /// </summary>
        public static Task<BitMatrix> GenerateAztecMatrixAsync(DeviceKeyResponse keyInfo, string mtb)
        {
            var now = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            return Task.Run(() => GenerateAztecMatrix(keyInfo, mtb, now));
        }

        public static BitMatrix GenerateAztecMatrix(DeviceKeyResponse keyInfo, string mtb, DateTime now)
        {
            var bytes = SignWithDevice(keyInfo, mtb, now).ToCompressedBytes();
            return AztecEncoder.encode(bytes, AztecEncoder.DEFAULT_EC_PERCENT, AztecEncoder.DEFAULT_AZTEC_LAYERS).Matrix;
        }

        /// <summary>
        /// The bundle with a device signature over the issuer's signed ticket.
        /// </summary>
        public static Mtb SignWithDevice(DeviceKeyResponse keyInfo, string mtb, DateTime now)
        {
            if (keyInfo == null) throw new ArgumentNullException(nameof(keyInfo));
            if (string.IsNullOrEmpty(mtb)) throw new ArgumentException("The ticket has no bundle", nameof(mtb));

            var bundle = Mtb.LoadFromBase64(mtb);
            var deviceSignature = new DeviceSignature
            {
                Algorithm = DeviceSignatureAlgorithm,
                KeyIdentifier = keyInfo.MasterKeyIdentifier,
                DeviceIdentifier = keyInfo.DeviceIdentifier,
                CurrentTime = now,
                IssuerSignature = bundle.IssuerSignature,
                Key = new SymmetricSecurityKey(Convert.FromBase64String(keyInfo.KeyData))
            };
            deviceSignature.Sign();
            bundle.DeviceSignature = deviceSignature;
            return bundle;
        }
    }
}
