/*
 * Checks CertificateService's validation when a device certificate is saved. The service creates a
 * CSR for its device key. Certificates issued from that CSR are accepted while valid. A
 * certificate for another key, or one already expired, is refused. After a successful save, the
 * expiry is reported in days.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PELVARA.App.Portable.Services;
using Xunit;

namespace PELVARA.Tests.PortableHelpers;

/// <summary>
/// The device certificate. Only a certificate for the device's own key is kept.
/// </summary>
public class DeviceCertificateTests
{
    /// <summary>
    /// Issues a certificate for the request, signed by a new backend key, with serial bytes 1, 2, 3
    /// and validity set in days from now, and returns it as base64 DER.
    /// </summary>
    private static string Sign(CertificateRequest request, int fromDays, int toDays)
    {
        using var backendKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        using var cert = request.Create(new X500DistinguishedName("CN=backend"), X509SignatureGenerator.CreateForECDsa(backendKey),
            DateTimeOffset.UtcNow.AddDays(fromDays), DateTimeOffset.UtcNow.AddDays(toDays), new byte[] { 1, 2, 3 });
        return Convert.ToBase64String(cert.RawData);
    }

    [Fact]
    public async Task CertificateForTheDeviceKey_IsSaved_OthersAreNot()
    {
        var csr = await CertificateService.Instance.CreateDeviceCertificateAsync();
        var deviceRequest = CertificateRequest.LoadSigningRequestPem(csr!, HashAlgorithmName.SHA256);

        using var otherKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var otherRequest = new CertificateRequest("CN=other", otherKey, HashAlgorithmName.SHA256);

        Assert.False(await CertificateService.Instance.SaveCertificateWithValidationAsync(Sign(otherRequest, -1, 30)));
        // Valid from three days ago until yesterday, so the certificate is already expired.
        Assert.False(await CertificateService.Instance.SaveCertificateWithValidationAsync(Sign(deviceRequest, -3, -1)));
        Assert.True(await CertificateService.Instance.SaveCertificateWithValidationAsync(Sign(deviceRequest, -1, 30)));
        // A certificate valid for another 30 days reports about 30 days left. The small range
        // allows for time passing during the test.
        Assert.InRange((await CertificateService.Instance.GetDeviceCertificateExpireInDaysAsync())!.Value, 29.9, 30.1);
    }
}
