/*
 * Handles the result of a Play Integrity token request made to refresh the device certificate. On
 * success it reads the token string and passes it to the certificate service's refresh, then
 * completes the completion source and sends an analytics event marked Success or Failure by the
 * refresh result. Failures fail the source and are reported, and an error counter is sent to the
 * server. Pressure checks are forwarded to the base class.
 */
using Android.OS;
using AndroidX.Lifecycle;
using Android.Gms.Tasks;
using Microsoft.Extensions.Logging;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using Xamarin.Google.Android.Play.Core.Integrity;
using PELVARA.App.Portable.Business.Entities.Attestation;
using Java.Lang;
using static PELVARA.App.Portable.Utilities.AnalyticsConstants;
using PELVARA.Api.DTO.Security;
using TaskCompletionSource = System.Threading.Tasks.TaskCompletionSource;

namespace PELVARA.App.Droid.Utilities;

internal class RefreshDeviceCertificateTokenHandler : AbstractRefreshDeviceCertificate, IAndroidAttestationActionHandler
{
    /// <summary>
    /// The field is not reassigned, so one instance settles at most one refresh.
    /// </summary>
    private TaskCompletionSource _taskCompletionSource = new TaskCompletionSource();

    public async Task<string> GetAffectedBearer()
    {
        return await StorageManager.Instance.BearerRepository.GetAnonymousBearerTokenAsync();
    }

    public TaskCompletionSource GetCompletionSource()
    {
        return _taskCompletionSource;
    }

    /// <summary>
    /// async void callback: the outer catch keeps exceptions from escaping into the Java listener
    /// call.
    /// </summary>
    public async void OnSuccess(Java.Lang.Object? result) {
        try
        {
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Verification, State.InProgress));

            string attestString;
            try
            {
                // An explicit cast, so a result of another type throws into the catch below and is
                // counted.
                var tokenString =  ((StandardIntegrityManagerStandardIntegrityToken?)result)?.Token();

                if (tokenString == null) {
                    throw new AttestException("Token casted was null");
                }
                attestString = tokenString;
            }
            catch (System.Exception ex)
            {
                // The bearer is awaited inside the catch. If that lookup throws, its exception
                // replaces the original one on its way to the outer catch.
                FireAndForget.FireAndForgetSafeAsync(AttestationsOperations.ReportAttestationErrorCounter(await GetAffectedBearer(), ex.Message), typeof(RefreshDeviceCertificateTokenHandler));
                throw;
            }

            // Only read failures are counted. A throwing refresh goes straight to the outer catch.
            var isAttestationValid = await CertificateService.Instance.RefreshDeviceCertificateAsync(attestString);

            // Completes successfully whatever the refresh returned. The validity result only
            // chooses the analytics state.
            _taskCompletionSource.TrySetResult();
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Verification, isAttestationValid ? State.Success : State.Failure));
        }
        catch (System.Exception ex)
        {
            _taskCompletionSource.TrySetException(ex);
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Verification, State.Failure));
            DiagnosticManager.Instance.SendException(typeof(RefreshDeviceCertificateTokenHandler), "Exception during itegrity token success", new ItegrationTokenFailureException("Exception during itegrity token success", ex), false);
        }
    }

    public async void OnFailure(Java.Lang.Exception ex) {
        // The source is failed before the bearer lookup, so the awaiting caller is released first.
        _taskCompletionSource.TrySetException(ex);
        DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Verification, State.Failure));
        DiagnosticManager.Instance.SendException(typeof(RefreshDeviceCertificateTokenHandler), "Failure on itegrity token", new ItegrationTokenFailureException("Failure on itegrity token", ex), false);
        try
        {
            FireAndForget.FireAndForgetSafeAsync(AttestationsOperations.ReportAttestationErrorCounter(await GetAffectedBearer(), ex.Message), typeof(RefreshDeviceCertificateTokenHandler));
        }
        catch (System.Exception bearerEx)
        {
            DiagnosticManager.Instance.SendException(typeof(RefreshDeviceCertificateTokenHandler), "Failure on itegrity token", new ItegrationTokenFailureException("Failure on itegrity token", bearerEx), false);
        }
    }

    /// <summary>
    /// Explicit interface implementation that forwards to the base class's IsPressureValid.
    /// </summary>
    Task<bool> IAttestationAction.IsPressureValid(Pressure pressure) {
        return base.IsPressureValid(pressure);
    }
}
