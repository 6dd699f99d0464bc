using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;

namespace PELVARA.App.Portable.Services;

/// <summary>
/// The device certificate: a P-256 key made on the device, whose certificate request the backend
/// signs after an attestation. The key and the certificate are kept in secure storage.
/// </summary>
public class CertificateService
{
    private const string KeyStorageKey = "DeviceCertificateKey";
    private const string CertificateStorageKey = "DeviceCertificate";

    private static CertificateService _instance;
    public static CertificateService Instance
    {
        get { return _instance ?? (_instance = new CertificateService()); }
    }

    private CertificateService()
    {
    }

    /// <summary>
    /// Makes and stores a new device key and returns its certificate request (PEM). The stored
    /// certificate of an earlier key stays until a new one is saved.
    /// </summary>
    public async Task<string?> CreateDeviceCertificateAsync()
    {
        using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        await SecureStorageHelper.SetAsync(KeyStorageKey, Convert.ToBase64String(key.ExportPkcs8PrivateKey()), true).ConfigureAwait(false);

        var deviceId = await DeviceMetaDataService.Instance.GetDeviceIDAsync().ConfigureAwait(false);
        var request = new CertificateRequest($"CN={deviceId}", key, HashAlgorithmName.SHA256);
        return request.CreateSigningRequestPem();
    }

    /// <summary>
    /// Stores the certificate (base64 DER) when it is currently valid and certifies the stored
    /// device key; returns whether it was stored.
    /// </summary>
    public async Task<bool> SaveCertificateWithValidationAsync(string certificate)
    {
        var storedKey = await SecureStorageHelper.GetAsync(KeyStorageKey, true).ConfigureAwait(false);
        if (string.IsNullOrEmpty(storedKey) || string.IsNullOrEmpty(certificate)) return false;

        if (!IsValidForKey(certificate, storedKey, TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted)) return false;

        await SecureStorageHelper.SetAsync(CertificateStorageKey, certificate, true).ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// True when the certificate parses, is valid at the given time and holds the public key of the
    /// private key (base64 PKCS#8).
    /// </summary>
    internal static bool IsValidForKey(string certificate, string privateKeyPkcs8, DateTime utcNow)
    {
        try
        {
            using var cert = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(certificate));
            if (utcNow < cert.NotBefore.ToUniversalTime() || utcNow > cert.NotAfter.ToUniversalTime()) return false;

            using var certKey = cert.GetECDsaPublicKey();
            using var key = ECDsa.Create();
            key.ImportPkcs8PrivateKey(Convert.FromBase64String(privateKeyPkcs8), out _);
            return certKey != null && certKey.ExportSubjectPublicKeyInfo().AsSpan().SequenceEqual(key.ExportSubjectPublicKeyInfo());
        }
        catch (CryptographicException)
        {
            return false;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    /// <summary>
    /// Renews the certificate of the stored key with the integrity token; true when the new
    /// certificate was stored.
    /// </summary>
    public async Task<bool> RefreshDeviceCertificateAsync(string attestString)
    {
        var storedKey = await SecureStorageHelper.GetAsync(KeyStorageKey, true).ConfigureAwait(false)
                        ?? throw new CertificateMissingException("No device key to refresh the certificate of");
        var bearerToken = await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync().ConfigureAwait(false)
                          ?? throw new BearerTokenMissing("Could not find anon token for certificate refresh");

        var certificate = await AttestationsOperations.RefreshCertificateAsync(attestString, bearerToken, KeyIdentifier(storedKey)).ConfigureAwait(false);
        return await SaveCertificateWithValidationAsync(CertificateHelper.StripPemHeaders(certificate)!).ConfigureAwait(false);
    }

    /// <summary>
    /// Days until the stored certificate expires (negative when expired); null with no certificate.
    /// </summary>
    public async Task<double?> GetDeviceCertificateExpireInDaysAsync()
    {
        var certificate = await SecureStorageHelper.GetAsync(CertificateStorageKey, true).ConfigureAwait(false);
        if (string.IsNullOrEmpty(certificate)) return null;

        using var cert = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(certificate));
        return (cert.NotAfter.ToUniversalTime() - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted).TotalDays;
    }

    /// <summary>
    /// The key's identifier for the backend: the hex SHA-256 of its public key (SubjectPublicKeyInfo).
    /// </summary>
    private static string KeyIdentifier(string privateKeyPkcs8)
    {
        using var key = ECDsa.Create();
        key.ImportPkcs8PrivateKey(Convert.FromBase64String(privateKeyPkcs8), out _);
        return Convert.ToHexString(SHA256.HashData(key.ExportSubjectPublicKeyInfo()));
    }
}
