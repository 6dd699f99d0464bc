/*
 * Handles the result of a Play Integrity token request made to create a device certificate. On
 * success it reads the token, creates a device certificate, sends both to the server for
 * validation using the anonymous bearer, and saves the signed certificate that comes back. Both
 * callbacks complete the instance's completion source and send analytics events. Failures are also
 * reported, and an error counter is sent to the server without waiting for it.
 */
using Android.Runtime;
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
using PELVARA.App.Portable.Helpers;
using TaskCompletionSource = System.Threading.Tasks.TaskCompletionSource;

namespace PELVARA.App.Droid.Utilities;

public class CreateDeviceCertificateTokenHandler : AbstractCreateDeviceCertificate, IAndroidAttestationActionHandler
{
    /// <summary>
    /// The field is not reassigned, so one instance settles at most one attestation.
    /// AttestationService waits on it through GetCompletionSource.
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
    /// async void callback: every exception is caught below, so none escapes into the Java listener
    /// call.
    /// </summary>
    public async void OnSuccess(Java.Lang.Object? result) {
        try
        {
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Creation, State.InProgress));
            // Starts as null, so the error counter can still be sent, with a null bearer, if the
            // bearer lookup itself throws.
            string? bearerToken = null;
            string attestString;
            string deviceCert;
            string signedCert;
            bool isAttestationValid;
            try
            {
                bearerToken = await GetAffectedBearer();
                // An explicit cast, so a result of another type throws, and that exception is
                // counted by the inner catch.
                var tokenString =  ((StandardIntegrityManagerStandardIntegrityToken?)result)?.Token();

                if (tokenString == null) {
                    throw new AttestException("Token casted was null");
                }
                attestString = tokenString;
                
                deviceCert = await CertificateService.Instance.CreateDeviceCertificateAsync();
            }
            catch (System.Exception ex)
            {
                // Sends the counter without awaiting it, then rethrows so that the outer catch
                // fails the completion source.
                FireAndForget.FireAndForgetSafeAsync(AttestationsOperations.ReportAttestationErrorCounter(bearerToken, ex.Message), typeof(CreateDeviceCertificateTokenHandler));
                throw;
            }

            // Failures in validation or saving skip the error counter and go straight to the outer
            // catch. PEM headers are stripped from both certificates before they are sent or
            // saved.
            signedCert = await AttestationsOperations.ValidateAttestation(attestString, bearerToken, CertificateHelper.StripPemHeaders(deviceCert), null);
            isAttestationValid = await CertificateService.Instance.SaveCertificateWithValidationAsync(CertificateHelper.StripPemHeaders(signedCert));

            // The source completes successfully even when the saved certificate fails validation.
            // That outcome shows up only in the analytics event.
            _taskCompletionSource.TrySetResult();
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Creation, isAttestationValid ? State.Success : State.Failure));
        }
        catch (System.Exception ex)
        {
            _taskCompletionSource.TrySetException(ex);
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Creation, State.Failure));
            DiagnosticManager.Instance.SendException(typeof(CreateDeviceCertificateTokenHandler), "Exception during itegrity token OnSuccess", new ItegrationTokenFailureException("Exception during itegrity token OnSuccess", ex), false);
        }
    }

    public async void OnFailure(Java.Lang.Exception ex) {
        // The source is failed first, so the awaiting caller is not held up by the bearer lookup
        // below. Errors from that lookup are reported separately.
        _taskCompletionSource.TrySetException(ex);
        DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(AttestationAction.Creation, State.Failure));
        DiagnosticManager.Instance.SendException(typeof(CreateDeviceCertificateTokenHandler), "Failure on itegrity token", new ItegrationTokenFailureException("Failure on itegrity token", ex), false);
        try
        {
            FireAndForget.FireAndForgetSafeAsync(AttestationsOperations.ReportAttestationErrorCounter(await GetAffectedBearer(), ex.Message), typeof(CreateDeviceCertificateTokenHandler));
        }
        catch (System.Exception bearerEx)
        {
            DiagnosticManager.Instance.SendException(typeof(CreateDeviceCertificateTokenHandler), "Failure on itegrity token", new ItegrationTokenFailureException("Failure on itegrity token", bearerEx), false);
        }
    }
}
