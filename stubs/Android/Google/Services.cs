// Stand-in for Firebase Cloud Messaging, Play Integrity and App Center: the messaging service the device calls with pushes, an integrity token from the host's answer, and App Center start-up kept as output.
using Android.App;
using Android.Content;
using Android.Gms.Tasks;
using Task = Android.Gms.Tasks.Task;
using Android.Stub;

namespace Firebase.Messaging
{
    /// <summary>
    /// The app's messaging service: the device calls it with each push and new token
    /// (<see cref="Device.DeliverPush"/>, <see cref="Device.DeliverNewToken"/>).
    /// </summary>
    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public virtual void OnNewToken(string token)
        {
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = new Dictionary<string, string>(data);
        }

        public IDictionary<string, string> Data { get; }
    }
}

namespace Xamarin.Google.Android.Play.Core.Integrity
{
    public interface IStandardIntegrityManager : global::Android.Runtime.IJavaObject
    {
        Task PrepareIntegrityToken(StandardIntegrityManagerPrepareIntegrityTokenRequest request);
    }

    public interface IStandardIntegrityManagerStandardIntegrityTokenProvider : global::Android.Runtime.IJavaObject
    {
        Task Request(StandardIntegrityManagerStandardIntegrityTokenRequest request);
    }

    public static class IntegrityManagerFactory
    {
        public static IStandardIntegrityManager CreateStandard(Context context) => new StandardManager();

        private sealed class StandardManager : Java.Lang.Object, IStandardIntegrityManager
        {
            /// <summary>
            /// The cloud project number is ignored and the task is already complete here. The Play
            /// library contacts Google Play, and its task can fail.
            /// </summary>
            public Task PrepareIntegrityToken(StandardIntegrityManagerPrepareIntegrityTokenRequest request) => new CompletedTask(new Provider());
        }

        private sealed class Provider : Java.Lang.Object, IStandardIntegrityManagerStandardIntegrityTokenProvider
        {
            public Task Request(StandardIntegrityManagerStandardIntegrityTokenRequest request) =>
                new CompletedTask(new StandardIntegrityManagerStandardIntegrityToken(Device.IntegrityToken(request.RequestHash)));
        }
    }

    public class StandardIntegrityManagerPrepareIntegrityTokenRequest : Java.Lang.Object
    {
        private StandardIntegrityManagerPrepareIntegrityTokenRequest(long cloudProjectNumber)
        {
            CloudProjectNumber = cloudProjectNumber;
        }

        public long CloudProjectNumber { get; }

        public static Builder InvokeBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private long _number;

            public Builder SetCloudProjectNumber(long number)
            {
                _number = number;
                return this;
            }

            public StandardIntegrityManagerPrepareIntegrityTokenRequest Build() => new StandardIntegrityManagerPrepareIntegrityTokenRequest(_number);
        }
    }

    public class StandardIntegrityManagerStandardIntegrityTokenRequest : Java.Lang.Object
    {
        private StandardIntegrityManagerStandardIntegrityTokenRequest(string? requestHash)
        {
            RequestHash = requestHash;
        }

        public string? RequestHash { get; }

        public static Builder InvokeBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private string? _hash;

            public Builder SetRequestHash(string hash)
            {
                _hash = hash;
                return this;
            }

            public StandardIntegrityManagerStandardIntegrityTokenRequest Build() => new StandardIntegrityManagerStandardIntegrityTokenRequest(_hash);
        }
    }

    public class StandardIntegrityManagerStandardIntegrityToken : Java.Lang.Object
    {
        private readonly string _token;

        internal StandardIntegrityManagerStandardIntegrityToken(string token)
        {
            _token = token;
        }

        public string Token() => _token;
    }
}

namespace Microsoft.AppCenter
{
    /// <summary>
    /// App Center: starting it is kept as output; nothing is sent.
    /// </summary>
    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
            Device.Output("appcenter", "started with " + string.Join(", ", services.Select(s => s.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
