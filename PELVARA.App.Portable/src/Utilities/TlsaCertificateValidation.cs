/*
 * Checks a server certificate against DANE TLSA records that are published for the request's host
 * and port and validated through DNSSEC. Each result is cached for one hour under the TLSA name
 * plus the certificate thumbprint. A missing or unsigned answer, an empty answer, or a failed
 * lookup all count as valid. Only a signed, non-empty record set can reject a certificate.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using ARSoft.Tools.Net.Dns;
using LazyCache;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Utilities
{
    public static class TlsaCertificateValidation
    {
        public static bool ValidateRequest(HttpRequestMessage message, X509Certificate2? cert, X509Chain? chain)
        {
            // Without a request URI there is nothing to look up, so the request is accepted
            // without caching.
            if (message == null || message.RequestUri == null)
            {
                return true;
            }

            var host = message.RequestUri.Host;
            var port = message.RequestUri.Port;
            var protocol = "tcp";

            string tlsaHost = $"_{port}._{protocol}.{host}";

            // thumbprint / cert is the relevant part for the caching, rest is kept for debugging purposes
            string cacheKey = tlsaHost + "_" + cert?.Thumbprint;

            // The answer is looked up under the key before any DNS query; a stored false is
            // returned just like a stored true.
            var cache = new CachingService();

            var cachedAnswer = cache.Get<bool?>(cacheKey);
            if (cachedAnswer.HasValue) return cachedAnswer.Value;

            DnsSecResult<TlsaRecord>? tlsaResult = null;

            try
            {
                // Follows at most three referrals; lookup exceptions are swallowed below and leave
                // tlsaResult null.
                var resolver = new DnsSecRecursiveDnsResolver { MaximumReferralCount = 3 };
                tlsaResult = resolver.ResolveSecure<TlsaRecord>(tlsaHost, RecordType.Tlsa);
            }
            catch
            {
                // nothing to do here...
            }

            bool answer;
            // Only a DNSSEC-signed answer with at least one record is enforced; every other case
            // reaches the else branch.
            if (tlsaResult != null && tlsaResult.ValidationResult == DnsSecValidationResult.Signed &&
                tlsaResult.Records.Count > 0)
            {
                answer = false;

                foreach (TlsaRecord tlsaRecord in tlsaResult.Records)
                {
                    try
                    {
                        // The first matching record is enough; a record whose check throws is
                        // reported and counts as no match.
                        if (tlsaRecord.ValidateCertificateByTlsa(cert, chain))
                        {
                            answer = true;
                            break;
                        }
                    }
                    catch(Exception libx)
                    {
                        AnalyticsHelper.Instance.SendException(typeof(Rest), "ValidateCertificateByTlsa in library", libx,
                            platform: "ValidateRequest");
                    }
                }
            }
            else
            {
                // Accepts the certificate when no usable TLSA data exists, so hosts without DANE
                // records still connect.
                answer = true;
            }

            // Both outcomes are cached, including the accept-by-default case, so DNS is asked
            // again only after an hour.
            cache.Add(cacheKey, answer, DateTimeOffset.Now.AddHours(1));

            return answer;
        }
    }
}
