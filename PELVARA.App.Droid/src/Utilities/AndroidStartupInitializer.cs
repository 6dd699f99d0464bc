/*
 * Android implementation of the startup attestation hooks. Each override runs the shared
 * attestation flow with a certificate create or refresh handler and discards its boolean result.
 * The Lazy field builds one shared instance on first access, thread-safely by default.
 */
using PELVARA.App.Droid.Utilities.Attestation;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Utilities;

public class AndroidStartupInitializer : StartupInitializer
{
    private static readonly Lazy<AndroidStartupInitializer> _instance = new();

    public static AndroidStartupInitializer Instance => _instance.Value;

    public override async Task CreateCertificationAttestationAsync()
    {
        await DoAttestionAction(new CreateDeviceCertificateTokenHandler());
    }

    public override async Task RefreshCertificationAttestationAsync()
    {
        await DoAttestionAction(new RefreshDeviceCertificateTokenHandler());
    }

    private static async Task<T> DoAttestionAction<T>(IAndroidAttestationActionHandler<T> action)
    {
        return await AttestationService.Instance.DoAttestationForActionAsync(action);
    }
}
