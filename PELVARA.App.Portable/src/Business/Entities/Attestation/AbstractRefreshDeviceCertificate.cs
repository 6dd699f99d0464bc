/*
 * Decides whether a certificate refresh may run at the requested pressure. The allowed level
 * depends on how many days remain before the device certificate expires, as reported by
 * CertificateService. Fewer days left permit higher pressure. A rejected level is sent to
 * diagnostics under the RefreshDeviceCert action.
 */
using PELVARA.Api.DTO.Security;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.Business.Entities.Attestation
{
    public abstract class AbstractRefreshDeviceCertificate : Java.Lang.Object
    {
        protected string? _bearerToken;

        public async Task<bool> IsPressureValidAsync(Pressure pressure)
        {
            var certificateExpireDays = await CertificateService.Instance.GetDeviceCertificateExpireInDaysAsync();
            if (certificateExpireDays == null)
            {
                // A missing expiry is treated as an error rather than as a rejected pressure, so
                // callers see an exception, not false.
                throw new ArgumentException("Missing certificate expire for Refresh");
            }
            bool isPressureOk;
            // The branches run from nearest expiry outward and use <=, so they depend on the
            // Pressure enum's order. For example, if CertificateExpireDaysLeftUntilRefresh were
            // 14, then 5 days left fails <1 and <3 but passes <7, so LowPressure is allowed and
            // MediumPressure is rejected.
            if (certificateExpireDays < 1)
            {
                isPressureOk = pressure <= Pressure.HighPressure;
            }
            else if (certificateExpireDays < 3)
            {
                isPressureOk = pressure <= Pressure.MediumPressure;
            }
            else if (certificateExpireDays < Constants.Instance.CertificateExpireDaysLeftUntilRefresh / 2)
            {
                isPressureOk = pressure <= Pressure.LowPressure;
            }
            else
            {
                isPressureOk = pressure <= Pressure.NoPressure;
            }
            if (!isPressureOk)
            {
                DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationTooHighPressure(AnalyticsConstants.AttestationAction.RefreshDeviceCert));
            }
            return isPressureOk;
        }
    }
}
