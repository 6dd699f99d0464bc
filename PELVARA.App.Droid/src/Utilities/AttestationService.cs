/*
 * Prepares a Play Integrity standard token provider, keeps it in a field, and uses it to request
 * an integrity token tied to a challenge issued by the server. PrepareAttestationForCertificates
 * runs preparation under a static semaphore. PrepareIntegrityToken registers this object as the
 * Play task's success and failure listener, then waits on a completion source that OnSuccess or
 * OnFailure settles. RequestTokenWithHandler then gets a bearer and a challenge, asks the handler
 * to check the challenge's pressure, and requests the token with the handler as listener. Every
 * failure along this path is reported and passed into the handler's completion source.
 */
using Android.App;
using Android.Gms.Extensions;
using Android.Gms.Tasks;
using Android.OS;
using Android.Runtime;
using AndroidX.Lifecycle;
using Java.Lang;
using Microsoft.Extensions.Logging;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using PELVARA.Api.DTO.Security;
using Xamarin.Google.Android.Play.Core.Integrity;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace PELVARA.App.Droid.Utilities;

public class AttestationService : Java.Lang.Object, IOnSuccessListener, IOnFailureListener
{
    /// <summary>
    /// Shared instance. The provider and pending completion source are per-instance fields, but the
    /// semaphore guarding them is static.
    /// </summary>
    public static AttestationService Instance = new AttestationService();
    
    static readonly Microsoft.Extensions.Logging.ILogger Logger = AppLoggerProvider.GetLogger(typeof(AttestationService).FullName);
    
    private const int TASK_AWAIT_MAX_IN_SECONDS = 30;
    
    private IStandardIntegrityManagerStandardIntegrityTokenProvider? _integrityTokenProvider;
    
    /// <summary>
    /// Allows one preparation at a time, so concurrent callers cannot overwrite each other's
    /// _taskCompletionSource before the listener callbacks settle it.
    /// </summary>
    private static readonly System.Threading.SemaphoreSlim _initSemaphore = new System.Threading.SemaphoreSlim(1, 1);
    /// <summary>
    /// Bridges the Java listener callbacks to an awaitable task. It is created in
    /// PrepareIntegrityToken, settled by OnSuccess or OnFailure, and cleared in the finally block
    /// below.
    /// </summary>
    private TaskCompletionSource<IStandardIntegrityManagerStandardIntegrityTokenProvider>? _taskCompletionSource;

    public async Task PrepareAttestationForCertificates(IAndroidAttestationActionHandler attestationActionHandler)
    {
        await _initSemaphore.WaitAsync();
        try
        {
            // Later calls reuse the prepared provider. A new one is prepared only on the first
            // call or after OnFailure has reset the field to null.
            if (_integrityTokenProvider == null)
            {
                _integrityTokenProvider = await PrepareIntegrityToken();
            }
        }
        catch (Exception ex)
        {
            // On failure the method returns without requesting a token, so the handler's
            // completion source is failed here.
            DiagnosticManager.Instance.SendException(typeof(AttestationService), "Could not prepare IntegrityTokenProvider", ex, false);
            attestationActionHandler.GetCompletionSource().TrySetException(ex);
            DiagnosticManager.Instance.SendEvent(new PELVARA.App.Portable.CustomEventArgs.AnalyticsEventArgs(Portable.Utilities.AnalyticsConstants.EventName.AttestationStatus));
            return;
        }
        finally
        {
            // Cleared while the semaphore is still held. A callback that arrives after a timeout
            // then meets a null source and changes nothing through the null-conditional calls.
            _taskCompletionSource = null;
            _initSemaphore.Release();
        }

        // Runs after the semaphore is released, so token requests from different callers can
        // overlap. They all share the same cached provider.
        await RequestTokenWithHandler(_integrityTokenProvider, attestationActionHandler);
    }

    private async Task<IStandardIntegrityManagerStandardIntegrityTokenProvider> PrepareIntegrityToken()
    {
        var integrityManager = IntegrityManagerFactory.CreateStandard(Application.Context);
        var requestBuilder = StandardIntegrityManagerPrepareIntegrityTokenRequest.InvokeBuilder();
        // long.Parse throws if the project number is not numeric. That exception reaches the catch
        // in PrepareAttestationForCertificates and fails the handler's source.
        var request = requestBuilder.SetCloudProjectNumber(long.Parse(Constants.Instance.GoogleProjectNumber))
            .Build();
        var prepareTokenTask = integrityManager.PrepareIntegrityToken(request);

        // Must exist before the listeners are attached, in case a callback fires straight away.
        _taskCompletionSource = new TaskCompletionSource<IStandardIntegrityManagerStandardIntegrityTokenProvider>();
        var initResultTask = prepareTokenTask.AddOnFailureListener(this)
            .AddOnSuccessListener(this);
        _ = await initResultTask;
        // The provider comes from the completion source, not from the Play task result. If neither
        // callback settles it within 30 seconds, WaitAsync throws a TimeoutException.
        var provider = await _taskCompletionSource.Task.WaitAsync(TimeSpan.FromSeconds(TASK_AWAIT_MAX_IN_SECONDS));

        return provider;
    }

    public async void OnFailure(Java.Lang.Exception ex)
    {
        // Dropping the cached provider makes the next PrepareAttestationForCertificates call
        // prepare a new one.
        _integrityTokenProvider = null;
        DiagnosticManager.Instance.SendException(typeof(AttestationService), "Failure on itegrity token provider", new ItegrationTokenProviderFailureException("Failure on itegrity token provider", ex), false);

        _taskCompletionSource?.SetException(ex);
    }

    public async void OnSuccess(Java.Lang.Object? result)
    {
        try
        {
            // JavaCast maps the Java object onto the binding interface. A null result ends in the
            // AttestException below, which fails the waiting preparation.
            var integrityProvider = result?.JavaCast<IStandardIntegrityManagerStandardIntegrityTokenProvider>();
            if (integrityProvider == null)
            {
                throw new AttestException("Token provider cast was null");
            }

            _taskCompletionSource?.TrySetResult(integrityProvider);
        }
        catch (Exception ex)
        {
            DiagnosticManager.Instance.SendException(typeof(AttestationService), "Exception during itegrity token provider OnSuccess", new ItegrationTokenProviderFailureException("Exception during itegrity token provider OnSuccess", ex), false);

            _taskCompletionSource?.SetException(ex);
        }
    }

    /// <summary>
    /// Static. The handler supplies the bearer, checks the pressure, listens to the token request,
    /// and owns the completion source that the caller observes.
    /// </summary>
    private static async Task RequestTokenWithHandler(IStandardIntegrityManagerStandardIntegrityTokenProvider integrityTokenProvider, IAndroidAttestationActionHandler handler)
    {
        var taskCompletionSource = handler.GetCompletionSource();
        try
        {
            if (integrityTokenProvider == null)
            {
                DiagnosticManager.Instance.SendEvent(new PELVARA.App.Portable.CustomEventArgs.AnalyticsEventArgs(Portable.Utilities.AnalyticsConstants.EventName.AttestationStatus));
                // Thrown so that the catch below reports it and fails the handler's source.
                throw new AttestException("IntegrityTokenProvider was null");
            }

            // The await expression throws on a null bearer. The outer catch reports it and fails
            // the handler's source.
            var bearerToken = await handler.GetAffectedBearer()
                ?? throw new AttestException("Bearer token is null for attestation");
            
            // The challenge's Nonce becomes the request hash, and its Pressure is checked by the
            // handler.
            var challenge = await AttestationsOperations.GetVerificationChallenge(bearerToken);

            var isPressureValid = await handler.IsPressureValid(challenge.Pressure);
            // When the handler rejects the pressure, no token is requested, and the method returns
            // without completing the handler's source.
            if (isPressureValid)
            {
                var request = StandardIntegrityManagerStandardIntegrityTokenRequest.InvokeBuilder().SetRequestHash(challenge.Nonce.ToString()).Build();

                // The handler's OnSuccess and OnFailure receive the token result and complete its
                // completion source.
                var task = integrityTokenProvider.Request(request).AddOnSuccessListener(handler).AddOnFailureListener(handler);

                _ = await task;

                // Waits at most 30 seconds for the handler to finish. A timeout or a handler
                // exception is caught and reported.
                await taskCompletionSource.Task.WaitAsync(TimeSpan.FromSeconds(30));
            }
        }
        catch (Exception ex)
        {
            DiagnosticManager.Instance.SendException(typeof(AttestationService), "Exception during itegrity token request", ex, false);
            // TrySetException is used because the handler may already have completed the source
            // itself.
            taskCompletionSource.TrySetException(ex);
        }
    }
}
