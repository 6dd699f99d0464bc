using System;
using System.Threading.Tasks;
using PELVARA.App.Portable.Services;

namespace PELVARA.App.Portable.Helpers
{
    /// <summary>
    /// Start-up work that needs the platform: the device certificate is created through the
    /// platform's attestation when the device has none, and refreshed when it expires within
    /// <see cref="Constants.CertificateExpireDaysLeftUntilRefresh"/> days.
    /// </summary>
    public abstract class StartupInitializer
    {
        public abstract Task CreateCertificationAttestationAsync();

        public abstract Task RefreshCertificationAttestationAsync();

        /// <summary>
        /// Creates or refreshes the device certificate as needed; failures are reported, not
        /// thrown, so the start goes on.
        /// </summary>
        public async Task InitializeAsync()
        {
            try
            {
                var expireInDays = await CertificateService.Instance.GetDeviceCertificateExpireInDaysAsync().ConfigureAwait(false);
                if (expireInDays == null)
                {
                    await CreateCertificationAttestationAsync().ConfigureAwait(false);
                }
                else if (expireInDays < Constants.Instance.CertificateExpireDaysLeftUntilRefresh)
                {
                    await RefreshCertificationAttestationAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(GetType(), "Could not create or refresh the device certificate", e, false, nameof(InitializeAsync));
            }
        }
    }
}
