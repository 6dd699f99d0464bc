/*
 * Base for attestation actions that decide whether a pressure level lets the action run. By
 * default only NoPressure passes. Subclasses widen this by overriding AllowedPressure.
 * IsPressureValidAsync reports any rejected level to diagnostics before it returns false.
 */
using PELVARA.Api.DTO.Security;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Utilities;
using PELVARA.PosRoi.DTO;

namespace PELVARA.App.Portable.Business.Entities.Attestation
{
    public abstract class AbstractAttestationAction : Java.Lang.Object
    {
        protected string? _bearerToken;

        public virtual Pressure[] AllowedPressure
        {
            get
            {
                return [Pressure.NoPressure];
            }
        }

        public virtual async Task<bool> IsPressureValidAsync(Pressure pressure)
        {
            // A plain membership test, so a subclass list such as [NoPressure, LowPressure]
            // accepts exactly those two values and no others.
            var isPressureOk = AllowedPressure.Contains(pressure);
            if (!isPressureOk)
            {
                DiagnosticManager.Instance.SendEvent(new AnalyticsEventArgs(AnalyticsConstants.EventName.AttestTooHighPressure));
            }
            return isPressureOk;
        }
    }
}
