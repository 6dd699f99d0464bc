using System;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.App.Portable.Helpers;
using Microsoft.Extensions.Logging;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using View = Android.Views.View;

namespace PELVARA.App.Droid.Framework.Cards
{
	/// <summary>
	/// Base for provider web cards. It ensures that after a successful result no later callback
	/// closes the web view again.
	/// </summary>
	public abstract class AbstractNetsWebCardFragment : AbstractWebCardFragment
	{
		protected static readonly ILogger Logger = AppLoggerProvider.GetLogger(typeof(AbstractNetsWebCardFragment).FullName);
		protected bool _alreadyGotSuccessfulResponse;
        private string _transactionId;

		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        protected AbstractNetsWebCardFragment(string URL) : base(URL)
		{
		}

		/// <summary>
		/// Must run before base.OnViewCreated so the settings apply before the page loads.
		/// </summary>
		protected override void OnViewCreated()
		{
            // This is necessary to make the Dibs site save the card on their servers. It just
            // doesn't work if those settings are not ON.
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.DatabaseEnabled = true;
            // 19 is the KitKat API level. Only older versions need an explicit database path.
            if ((int)Android.OS.Build.VERSION.SdkInt < 19/*Build.VERSION_CODES.KITKAT*/)
            {
                _webView.Settings.DatabasePath = "/data/data/" + _webView.Context.PackageName + "/databases/";
            }
            base.OnViewCreated();
		}

		/// <summary>
		/// The semaphore serialises callbacks so only one close runs at a time. Subclasses must set
		/// _alreadyGotSuccessfulResponse inside DoCloseWebAsync on success, or duplicates will not
		/// be ignored.
		/// </summary>
		protected async Task CloseWebAsync(Result result)
		{
			await _semaphore.WaitAsync().ConfigureAwait(false);
			try
			{
				if (_alreadyGotSuccessfulResponse)
				{
					Logger.LogError($"Already got a positive callback from Nets but now got another one. Ignoring");
                    return;
				}
				await DoCloseWebAsync(result).ConfigureAwait(false);
			}
			catch
			{
				throw;
			}
			finally
			{
				_semaphore.Release();
			}
		}

		protected abstract Task DoCloseWebAsync(Result result);
	}
}
