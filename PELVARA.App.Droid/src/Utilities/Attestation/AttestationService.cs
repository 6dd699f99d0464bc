/*
 * Runs a Play Integrity attestation for any action handler. It fetches a challenge, checks its
 * pressure level, prepares a token provider, requests a token bound to the challenge nonce and
 * hands that token to the handler's action. InitializeAttestation does the setup and returns nulls
 * to mean "skip", which DoAttestationForActionAsync turns into a default result. Started, success,
 * failed and service-availability analytics events are sent along the way, and errors end in a
 * default result instead of an exception.
 */
using Microsoft.Extensions.Logging;
using PELVARA.Api.DTO.Security;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Operations;
using PELVARA.App.Portable.Utilities;
using Xamarin.Google.Android.Play.Core.Integrity;
using static PELVARA.App.Portable.Utilities.AnalyticsConstants;

namespace PELVARA.App.Droid.Utilities.Attestation;

public class AttestationService : Java.Lang.Object
{
    private static readonly ILogger Logger = AppLoggerProvider.GetLogger(typeof(AttestationService).FullName!);
    public static AttestationService Instance = new ();
    private IStandardIntegrityManager? _standardIntegrityManager;

    /// <summary>
    /// Returns default(T) in three cases: setup asked to skip, any exception was thrown during
    /// setup or the token request, or the handler's own action failed.
    /// </summary>
    public async Task<T?> DoAttestationForActionAsync<T>(IAndroidAttestationActionHandler<T> attestationAction)
    {
        var attestAction = attestationAction.GetAttestationEventAction();

        try
        {
            var attestation = await InitializeAttestation(attestationAction);

            var challengeResponse = attestation.Item1;
            var integrityTokenProvider = attestation.Item2;

            if (challengeResponse == null || integrityTokenProvider == null)
            {
                return default;
            }

            // The challenge nonce becomes the request hash, which ties the token to this
            // challenge.
            var integrityTokenRequest = StandardIntegrityManagerStandardIntegrityTokenRequest.InvokeBuilder()!
                .SetRequestHash(challengeResponse.Nonce.ToString()!)!
                .Build();

            var integrityToken = await integrityTokenProvider.Request(integrityTokenRequest).AsAsync<StandardIntegrityManagerStandardIntegrityToken>();
            var attestResult = await attestationAction.DoActionWithAttestation(integrityToken.Token()!);

            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(attestAction, State.success));

            return attestResult;
        }
        catch (Exception ex)
        {
            // The error-counter report runs on a background thread with the handler's bearer, so
            // this failure path does not wait for that network call.
            var bearerToken = await attestationAction.GetAffectedBearerAsync();
            FireAndForget.BackgroundThread(async () => await AttestationsOperations.ReportAttestationErrorCounterAsync(bearerToken!, ex.Message), typeof(AttestationTokenResultHandler));

            DiagnosticManager.Instance.SendException(typeof(AttestationService), "Error during attestation", ex);
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(attestationAction.GetAttestationEventAction(), State.failed));

            return default;
        }
    }

    private async Task<(ChallengeResponse?, IStandardIntegrityManagerStandardIntegrityTokenProvider?)> InitializeAttestation<T>(IAndroidAttestationActionHandler<T> attestAction)
    {
        var attestActionEvent = attestAction.GetAttestationEventAction();

        try
        {
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(attestAction.GetAttestationEventAction(), State.started));

            // A missing bearer stops setup with AttestException; the catch clauses below decide
            // how that is reported.
            var bearer = await attestAction.GetAffectedBearerAsync()
                ?? throw new AttestException("Bearer token is null for attestation");

            var attestationChallenge = await attestAction.GetChallengeAsync();

            // If the handler does not accept the challenge's pressure level, setup ends quietly
            // with nulls before any integrity service call.
            if (!await attestAction.IsPressureValidAsync(attestationChallenge.Pressure))
            {
                return (null, null);
            }

            var tokenClient = await CreateIntegrityTokenProvider();

            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationServiceAvailable(true));

            return (attestationChallenge, tokenClient);
        }
        catch (AttestChallengeMissingAttributes)
        {
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationStatus(attestActionEvent, State.missingbearer));

            return (null, null);
        }
        catch (Exception)
        {
            // Any other failure, including a non-numeric project number in long.Parse, is logged
            // as service unavailable and rethrown. The caller's catch then records the failure.
            DiagnosticManager.Instance.SendEvent(AnalyticsBuilder.Events.AttestationServiceAvailable(false));
            throw;
        }
    }

    private async Task<IStandardIntegrityManagerStandardIntegrityTokenProvider> CreateIntegrityTokenProvider()
    {
        var prepareIntegrityTokenRequest = StandardIntegrityManagerPrepareIntegrityTokenRequest.InvokeBuilder()!
            .SetCloudProjectNumber(long.Parse(Constants.Instance.GoogleProjectNumber)!)!
            .Build();
        
        // Created once per instance and reused on later calls.
        _standardIntegrityManager ??= IntegrityManagerFactory.CreateStandard(global::Android.App.Application.Context);

        return await _standardIntegrityManager.PrepareIntegrityToken(prepareIntegrityTokenRequest).AsAsync<IStandardIntegrityManagerStandardIntegrityTokenProvider>();
    }
}
