/*
 * Checks that a TLSA record built by ARSoft.Tools.Net from a pinned certificate matches only that
 * certificate. This holds both for a SHA-256 hash of the public key info and for a SHA-512 hash of
 * the full certificate.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ARSoft.Tools.Net;
using ARSoft.Tools.Net.Dns;
using PELVARA.App.Portable.Utilities;
using Xunit;

namespace PELVARA.Tests.PortableHelpers;

/// <summary>
/// DANE pinning of the backend's certificate: a TLSA record (made by the DNS library from the
/// pinned certificate) matches that certificate and no other.
/// </summary>
public class TlsaMatchingTests
{
    private static X509Certificate2 NewCertificate(string name)
    {
        // Each call makes a new key, so two certificates never share one.
        using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        return new CertificateRequest($"CN={name}", key, HashAlgorithmName.SHA256)
            .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
    }

    [Theory]
    [InlineData(TlsaRecord.TlsaSelector.SubjectPublicKeyInfo, TlsaRecord.TlsaMatchingType.Sha256Hash)]
    [InlineData(TlsaRecord.TlsaSelector.FullCertificate, TlsaRecord.TlsaMatchingType.Sha512Hash)]
    public void Record_MatchesThePinnedCertificateOnly(TlsaRecord.TlsaSelector selector, TlsaRecord.TlsaMatchingType matching)
    {
        using var pinned = NewCertificate("backend");
        // Same subject name, different key: the match has to come from the selected bytes, not
        // from the name.
        using var other = NewCertificate("backend");
        // TTL 3600 and usage DaneEE describe the pinned end-entity certificate itself. The data is
        // computed from it according to the selector and matching type.
        var record = new TlsaRecord(DomainName.Parse("_443._tcp.backend.example"), 3600,
            TlsaRecord.TlsaCertificateUsage.DaneEE, selector, matching, pinned);

        // The second argument is passed as null; the record is checked against the certificate
        // alone.
        Assert.True(record.ValidateCertificateByTlsa(pinned, null!));
        Assert.False(record.ValidateCertificateByTlsa(other, null!));
    }
}
