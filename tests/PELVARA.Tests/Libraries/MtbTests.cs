/*
 * Builds MTB ticket bundles with an ES256 issuer signature wrapped in an HS256-128 device
 * signature, then checks encoding round trips, verification and failure cases. SignedIssuer signs
 * first and SignedDevice signs over that issuer signature, so a device signature is always built
 * on top of a signed issuer. Before verifying, a loaded bundle needs its keys set again: the
 * issuer's public key and a device key derived by Kdf from the device id, key id and Kdk.
 */
using System.Security.Cryptography;
using System.Text;
using BoB.MTB;
using Microsoft.IdentityModel.Tokens;
using Xunit;

namespace PELVARA.Tests.Libraries;

/// <summary>
/// The ticket bundle codec and its issuer and device signatures (BoB.MTB).
/// </summary>
public class MtbTests
{
    /// <summary>
    /// The fixed UTC instant lets the loaded bundle's Expiry compare equal to the value that was
    /// signed.
    /// </summary>
    private static readonly DateTime Expiry = new(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
    /// <summary>
    /// A fixed 32-byte key, so the same device id and key id always derive the same device key.
    /// </summary>
    private static readonly SymmetricSecurityKey Kdk = new(Enumerable.Range(1, 32).Select(i => (byte)i).ToArray());

    private static JsonWebKey NewIssuerKey() =>
        JsonWebKeyConverter.ConvertFromECDsaSecurityKey(new ECDsaSecurityKey(ECDsa.Create(ECCurve.NamedCurves.nistP256)));

    private static IssuerSignature SignedIssuer(JsonWebKey key)
    {
        var issuer = new IssuerSignature
        {
            Algorithm = "ES256", IssuerIdentifier = "pelvara", Expiry = Expiry, Key = key,
            TicketBundle = new Dictionary<string, IList<object>> { ["tickets"] = new List<object> { "T1" } },
        };
        issuer.Sign();
        return issuer;
    }

    private static DeviceSignature SignedDevice(IssuerSignature issuer, string deviceId)
    {
        var device = new DeviceSignature
        {
            Algorithm = "HS256-128", DeviceIdentifier = deviceId, IssuerSignature = issuer,
            Key = DeviceKeyGenerator.Kdf(deviceId, "k1", Kdk),
        };
        device.Sign();
        return device;
    }

    [Fact]
    public void Bundle_RoundTripsThroughAllEncodings()
    {
        var mtb = new Mtb { Version = "1", DeviceSignature = SignedDevice(SignedIssuer(NewIssuerKey()), "AQIDBA") };

        // The compressed form must decode to a bundle whose raw MTB bytes match the original byte
        // for byte.
        var fromZip = Mtb.LoadFromCompressedBytes(mtb.ToCompressedBytes());

        Assert.Equal(mtb.ToMtbBytes(), fromZip.ToMtbBytes());
        Assert.Equal(mtb.ToMtbBytes(), Mtb.LoadFromBase64(mtb.ToMtbBase64()).ToMtbBytes());
        Assert.Equal("AQIDBA", fromZip.DeviceSignature.DeviceIdentifier);
        Assert.Equal(Expiry, fromZip.IssuerSignature.Expiry);
        Assert.Contains("\"iid\":\"pelvara\"", fromZip.ToJson());
        Assert.Contains("T1", fromZip.ToJson());
    }

    [Fact]
    public void LoadedBundle_VerifiesWithPublicIssuerKeyAndDerivedDeviceKey()
    {
        var key = NewIssuerKey();
        var bytes = new Mtb { Version = "1", DeviceSignature = SignedDevice(SignedIssuer(key), "AQIDBA") }.ToMtbBytes();
        var loaded = Mtb.LoadFromBytes(bytes);

        // Only the curve and public point are copied, leaving out the private part, so
        // verification uses just the public key.
        loaded.IssuerSignature.Key = new JsonWebKey { Kty = key.Kty, Crv = key.Crv, X = key.X, Y = key.Y };
        loaded.DeviceSignature.Key = DeviceKeyGenerator.Kdf("AQIDBA", "k1", Kdk);

        Assert.True(loaded.IssuerSignature.Verify());
        Assert.True(loaded.DeviceSignature.Verify());
        // HS256-128 keeps 16 bytes (128 bits) of the HMAC-SHA256 output.
        Assert.Equal(16, loaded.DeviceSignature.Signature.Length);
    }

    [Fact]
    public void Kdf_IsTruncatedHmacOfDeviceIdAndKeyId()
    {
        // The expected key is the HMAC-SHA256 under Kdk of the bytes {1,2,3,4} followed by the
        // UTF-8 key id; the test pairs those bytes with the id "AQIDBA".
        var expected = HMACSHA256.HashData(Kdk.Key, new byte[] { 1, 2, 3, 4 }.Concat(Encoding.UTF8.GetBytes("k1")).ToArray());

        Assert.Equal(expected.Take(16), DeviceKeyGenerator.Kdf("AQIDBA", "k1", Kdk).Key);
    }

    [Fact]
    public void TamperedHeader_FailsVerifyOfBothSignatures()
    {
        var key = NewIssuerKey();
        var loaded = Mtb.LoadFromBytes(new Mtb { Version = "1", DeviceSignature = SignedDevice(SignedIssuer(key), "AQIDBA") }.ToMtbBytes());
        loaded.IssuerSignature.Key = key;
        loaded.DeviceSignature.Key = DeviceKeyGenerator.Kdf("AQIDBA", "k1", Kdk);

        // Changing a signed field after loading breaks the issuer signature, and the device
        // signature fails with it.
        loaded.IssuerSignature.Expiry = Expiry.AddYears(10);

        Assert.False(loaded.IssuerSignature.Verify());
        Assert.False(loaded.DeviceSignature.Verify());
    }

    [Fact]
    public void BundleResignedWithOtherKeys_FailsVerify()
    {
        var genuine = NewIssuerKey();
        var forged = SignedDevice(SignedIssuer(NewIssuerKey()), "AQIDBA");
        var loaded = Mtb.LoadFromBytes(new Mtb { Version = "1", DeviceSignature = forged }.ToMtbBytes());
        loaded.IssuerSignature.Key = genuine;
        // A key derived for a different device id must not verify a signature made for "AQIDBA".
        loaded.DeviceSignature.Key = DeviceKeyGenerator.Kdf("BQYHCA", "k1", Kdk);

        Assert.False(loaded.IssuerSignature.Verify());
        Assert.False(loaded.DeviceSignature.Verify());
    }

    [Fact]
    public void PayloadHeaderWithoutDidOrIid_Throws()
    {
        var anonymous = new IssuerSignature
        {
            Algorithm = "ES256", Signature = new byte[1],
            TicketBundle = new Dictionary<string, IList<object>> { ["tickets"] = new List<object>() },
        };
        var bytes = new Mtb { Version = "1", IssuerSignature = anonymous }.ToMtbBytes();

        // Assert.Throws requires exactly System.Exception, not a subclass.
        var ex = Assert.Throws<Exception>(() => Mtb.LoadFromBytes(bytes));
        Assert.Contains("did nor iid", ex.Message);
    }
}
