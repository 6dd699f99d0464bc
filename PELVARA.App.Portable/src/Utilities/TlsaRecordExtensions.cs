/*
 * Checks an X.509 certificate against a DNS TLSA record for DANE. GetCertificateAssocicationData
 * picks the bytes named by the record's selector, either the whole DER certificate or its
 * SubjectPublicKeyInfo, then leaves them as they are or hashes them with SHA-256 or SHA-512,
 * depending on the matching type. The two-argument ValidateCertificateByTlsa compares that result
 * byte for byte with the record's association data. The three-argument overload chooses by
 * certificate usage: end-entity usages test the given certificate, and trust-anchor usages pass
 * when any chain element matches.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using ARSoft.Tools.Net.Dns;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Security;

namespace PELVARA.App.Portable.Utilities;

public static class TlsaRecordExtensions
{
    public static byte[] GetCertificateAssocicationData(this TlsaRecord record, X509Certificate certificate)
    {
        byte[] dataToMatch;

        switch (record.Selector)
        {
            case TlsaRecord.TlsaSelector.FullCertificate:
                dataToMatch = certificate.GetRawCertData();
                break;

            case TlsaRecord.TlsaSelector.SubjectPublicKeyInfo:
                // The public key is read through Bouncy Castle and re-encoded as a
                // SubjectPublicKeyInfo structure, whose DER bytes are then used as the data to
                // match.
                var ci = Org.BouncyCastle.X509.SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(DotNetUtilities.FromX509Certificate(certificate).GetPublicKey());
                dataToMatch = ci.GetDerEncoded();
                break;

            default:
                // Any other selector throws NotSupportedException instead of returning data.
                throw new System.NotSupportedException();
        }

        byte[] certificateAssocicationData;

        switch (record.MatchingType)
        {
            case TlsaRecord.TlsaMatchingType.Full:
                certificateAssocicationData = dataToMatch;
                break;

            case TlsaRecord.TlsaMatchingType.Sha256Hash:
                var sha256Digest = new Sha256Digest();
                sha256Digest.BlockUpdate(dataToMatch, 0, dataToMatch.Length);
                // The output buffer is sized from the digest itself: 32 bytes for SHA-256, 64 for
                // SHA-512.
                certificateAssocicationData = new byte[sha256Digest.GetDigestSize()];
                sha256Digest.DoFinal(certificateAssocicationData, 0);
                break;

            case TlsaRecord.TlsaMatchingType.Sha512Hash:
                var sha512Digest = new Sha512Digest();
                sha512Digest.BlockUpdate(dataToMatch, 0, dataToMatch.Length);
                certificateAssocicationData = new byte[sha512Digest.GetDigestSize()];
                sha512Digest.DoFinal(certificateAssocicationData, 0);
                break;

            default:
                throw new System.NotSupportedException();
        }

        return certificateAssocicationData;
    }

    public static bool ValidateCertificateByTlsa(this TlsaRecord tlsaRecord, X509Certificate certificate, X509Chain chain)
    {
        switch (tlsaRecord.CertificateUsage)
        {
            case TlsaRecord.TlsaCertificateUsage.PkixTA:
                // A null chain gives false; ChainElements is cast so LINQ can search it, and
                // element order does not matter because any match suffices.
                return chain != null && chain.ChainElements.Cast<X509ChainElement>().Any(x => ValidateCertificateByTlsa(tlsaRecord, x.Certificate));

            case TlsaRecord.TlsaCertificateUsage.PkixEE:
                return ValidateCertificateByTlsa(tlsaRecord, certificate);

            case TlsaRecord.TlsaCertificateUsage.DaneTA:
                return chain != null && chain.ChainElements.Cast<X509ChainElement>().Any(x => ValidateCertificateByTlsa(tlsaRecord, x.Certificate));

            case TlsaRecord.TlsaCertificateUsage.DaneEE:
                return ValidateCertificateByTlsa(tlsaRecord, certificate);
        }

        // Any other usage value throws NotSupportedException.
        throw new System.NotSupportedException();
    }

    public static bool ValidateCertificateByTlsa(this TlsaRecord tlsaRecord, X509Certificate certificate)
    {
        // A null certificate gives false without computing data, but an unsupported selector or
        // matching type still throws from GetCertificateAssocicationData.
        return certificate != null && GetCertificateAssocicationData(tlsaRecord, certificate).SequenceEqual(tlsaRecord.CertificateAssociationData);
    }
}
