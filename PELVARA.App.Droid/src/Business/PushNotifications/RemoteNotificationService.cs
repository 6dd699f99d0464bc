/*
 * Android implementation of the shared remote notification service. It gives the base class values
 * read from app preferences, the package version code and a fixed device string.
 */
using Android.Content.PM;
using Android.Util;
using Android.Content;
using PELVARA.App.Portable.Services;
using PELVARA.App.Portable.Utilities;
using Android.App;
using Android.OS;
using Android.Provider;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Business.PushNotifications
{
	class RemoteNotificationService : AbstractRemoteNotificationService
	{
		private static IRemoteNotificationService _service = new RemoteNotificationService();

		private RemoteNotificationService() : base() { }

		/// <summary>
		/// Hides the base Instance with an eagerly created instance of this class, so callers going
		/// through this type get the Android implementation.
		/// </summary>
		public new static IRemoteNotificationService Instance { get { return _service; } }

		protected override string GetNonMigratedHandle()
		{
			// The handle and registration id are stored under their own preference keys, and the
			// Remove methods delete those same keys.
			return CustomApplication.GetStringPreference(Constants.Instance.RemoteNotificationDeviceHandle);
		}
		protected override string GetNonMigratedRegistrationId()
		{
			return CustomApplication.GetStringPreference(Constants.Instance.RemoteNotificationRegistrationId);
		}

		protected override void RemoveNonMigratedHandle()
		{
			CustomApplication.RemovePreferenceKey(Constants.Instance.RemoteNotificationDeviceHandle);
		}
		protected override void RemoveNonMigratedRegistrationId()
		{
			CustomApplication.RemovePreferenceKey(Constants.Instance.RemoteNotificationRegistrationId);
		}

		protected override int GetBuildNumber()
		{
			return Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionCode;
		}
		protected override string GetDeviceString()
		{
			return "gcm";
		}
	}
}
