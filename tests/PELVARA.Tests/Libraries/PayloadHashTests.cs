/*
 * Checks that PayloadHashCalculator.Calculate gives base64 text which, decrypted with AES-CBC
 * under the ECDH key the server side derives, is the SHA-384 of the payload. It also checks that
 * the overload taking that key directly gives the same text. The second test passes an RSA
 * certificate and expects an ArgumentException for the "certificate" parameter.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using PELVARA.API.Security.Contract;
using Xunit;

namespace PELVARA.Tests.Libraries;

/// <summary>
/// The ECDH payload hash of 003.
/// </summary>
public class PayloadHashTests
{
    private static readonly byte[] Payload = Encoding.UTF8.GetBytes("{\"ticket\":42}");

    [Fact]
    public void Calculate_EncryptsSha384WithTheSharedSecret()
    {
        using var client = ECDiffieHellman.Create(ECCurve.NamedCurves.nistP256);
        using var server = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        using var cert = new CertificateRequest("CN=server", server, HashAlgorithmName.SHA256)
            .CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(1));

        // The client's private key goes in as PKCS#8 PEM. The server side is given only as a
        // certificate, so the calculator has to take the peer's public key from it.
        var hash = PayloadHashCalculator.Calculate(client.ExportPkcs8PrivateKeyPem(), cert, Payload);

        // The certificate's P-256 ECDsa key parameters are loaded into an ECDiffieHellman. That
        // lets the test derive the same shared secret from the server's side.
        using var serverEcdh = ECDiffieHellman.Create(server.ExportParameters(true));
        using var aes = Aes.Create();
        // SHA-256 over the shared secret gives 32 bytes, so Aes here runs as AES-256.
        aes.Key = serverEcdh.DeriveKeyFromHash(client.PublicKey, HashAlgorithmName.SHA256);
        // Decryption uses an all-zero 16-byte IV, which the expected result requires of the
        // encrypting side too.
        Assert.Equal(SHA384.HashData(Payload), aes.DecryptCbc(Convert.FromBase64String(hash), new byte[16]));
        // Equal strings from both overloads show the encryption gives the same output for the same
        // key and payload.
        Assert.Equal(hash, PayloadHashCalculator.Calculate(aes.Key, Payload));
    }

    [Fact]
    public void CertificateWithoutEcdhKey_Throws()
    {
        using var client = ECDiffieHellman.Create(ECCurve.NamedCurves.nistP256);
        using var rsa = RSA.Create(2048);
        using var cert = new CertificateRequest("CN=rsa", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(1));

        Assert.Throws<ArgumentException>("certificate", () => PayloadHashCalculator.Calculate(client, cert, Payload));
    }
}
