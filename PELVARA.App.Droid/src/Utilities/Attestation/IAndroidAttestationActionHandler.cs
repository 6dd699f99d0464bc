/*
 * Android form of IAttestationAction that runs an action with an attestation string and returns a
 * typed result.
 */
using System.Threading.Tasks;
using Android.Content;
using PELVARA.Api.DTO;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Utilities.Attestation
{
    public interface IAndroidAttestationActionHandler<T> : IAttestationAction<T>
    {
        public Task<T> DoActionWithAttestation(string attestString);
    }
}
