/*
 * Attestation action that also listens to Play task results and exposes the completion source that
 * AttestationService awaits.
 */
using Android.Gms.Tasks;
using PELVARA.App.Portable.Utilities;
using TaskCompletionSource = System.Threading.Tasks.TaskCompletionSource;

namespace PELVARA.App.Droid.Utilities;

public interface IAndroidAttestationActionHandler : IAttestationAction, IOnSuccessListener, IOnFailureListener
{
    TaskCompletionSource GetCompletionSource();
}
