/*
 * Checks the whole path of a shown ticket. An issuer-signed MTB bundle goes through
 * MtbHelper.GenerateAztecMatrix with the device key data and the time shown. The matrix is then
 * drawn and scanned with ZXing, loaded by BoB.MTB, and both signatures are verified. The test
 * derives the device key with the same Kdf inputs as the key data it hands in, so a valid device
 * signature shows that the helper signs with that key.
 */
using System.Security.Cryptography;
using System.Text;
using BoB.MTB;
using Microsoft.IdentityModel.Tokens;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO.Bella;
using Xunit;
using ZXing;
using ZXing.Aztec;
using ZXing.Common;

namespace PELVARA.Tests.PortableDroid;

/// <summary>
/// An active ticket shows its bundle, signed by the device, as an Aztec code that a reader
/// scans back into a bundle BoB.MTB loads and verifies.
/// </summary>
public class AztecTicketCodeTests
{
    /// <summary>
    /// A fixed 32-byte test master key, bytes 7 through 38.
    /// </summary>
    private static readonly SymmetricSecurityKey MasterKey = new(Enumerable.Range(7, 32).Select(i => (byte)i).ToArray());

    [Fact]
    public void AztecCode_ScansBackToTheIssuedBundleWithAValidDeviceSignature()
    {
        // A new P-256 key converted to a JWK that keeps its private part, so the issuer signature
        // can be created.
        var issuerKey = JsonWebKeyConverter.ConvertFromECDsaSecurityKey(new ECDsaSecurityKey(ECDsa.Create(ECCurve.NamedCurves.nistP256)));
        var issuer = new IssuerSignature
        {
            Algorithm = "ES256", IssuerIdentifier = "pelvara", Expiry = new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc), Key = issuerKey,
            TicketBundle = new Dictionary<string, IList<object>> { ["tickets"] = new List<object> { "ticket-42" } },
        };
        // Sign must run before ToMtbBase64 so that the encoded bundle carries the signature.
        issuer.Sign();
        var issued = new Mtb { Version = "1", IssuerSignature = issuer }.ToMtbBase64();
        var keyInfo = new DeviceKeyResponse
        {
            MasterKeyIdentifier = "k1",
            DeviceIdentifier = "AQIDBA",
            KeyData = Convert.ToBase64String(DeviceKeyGenerator.Kdf("AQIDBA", "k1", MasterKey).Key),
        };
        var shownAt = new DateTime(2026, 5, 4, 3, 2, 1, DateTimeKind.Utc);

        var matrix = MtbHelper.GenerateAztecMatrix(keyInfo, issued, shownAt);

        var scanned = Mtb.LoadFromCompressedBytes(Scan(matrix));
        scanned.DeviceSignature.Key = DeviceKeyGenerator.Kdf("AQIDBA", "k1", MasterKey);
        // Only the public coordinates are copied, so the issuer signature verifies with the public
        // key alone.
        scanned.IssuerSignature.Key = new JsonWebKey { Kty = issuerKey.Kty, Crv = issuerKey.Crv, X = issuerKey.X, Y = issuerKey.Y };
        Assert.True(scanned.DeviceSignature.Verify());
        Assert.True(scanned.IssuerSignature.Verify());
        // The shown time is carried in the device signature's CurrentTime.
        Assert.Equal(shownAt, scanned.DeviceSignature.CurrentTime);
        Assert.Contains("ticket-42", scanned.ToJson());
    }

    /// <summary>
    /// Draws the matrix with a quiet zone, four pixels a module, and reads it as a camera would.
    /// </summary>
    private static byte[] Scan(BitMatrix matrix)
    {
        // Each module is 4 by 4 pixels, and the image has a 16-pixel (four-module) white border on
        // every side.
        const int scale = 4, quiet = 16;
        int width = matrix.Width * scale + 2 * quiet, height = matrix.Height * scale + 2 * quiet;
        var gray = new byte[width * height];
        for (var y = 0; y < height; y++)
        for (var x = 0; x < width; x++)
        {
            // C# integer division truncates toward zero, so x = 15 gives (15 − 16) / 4 = 0. The
            // checks x >= quiet and y >= quiet on the next line keep the border white.
            int mx = (x - quiet) / scale, my = (y - quiet) / scale;
            var dark = x >= quiet && y >= quiet && mx < matrix.Width && my < matrix.Height && matrix[mx, my];
            gray[y * width + x] = dark ? (byte)0 : (byte)255;
        }
        var image = new BinaryBitmap(new HybridBinarizer(new RGBLuminanceSource(gray, width, height, RGBLuminanceSource.BitmapFormat.Gray8)));
        var result = new AztecReader().decode(image);
        Assert.NotNull(result);
        // Latin-1 maps each character back to one byte, so the binary compressed bundle survives
        // being returned as decoded text.
        return Encoding.Latin1.GetBytes(result.Text);
    }
}
