/*
 * Shows the adjusted current date and time next to a wifi icon that reflects whether there is a
 * backend connection. A System.Timers timer fires once per second on a pool thread. Each tick
 * posts to the main thread, rewrites the time text and restyles the icon only if the connection
 * state has changed since it was last applied. The constructor and StartTimer force a full
 * refresh, and StartTimer stops any earlier timer first.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using DTimer = System.Timers.Timer;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;
using Microsoft.Maui.ApplicationModel;
using LayoutInflater = Android.Views.LayoutInflater;
using Re = Resource;
using View = Android.Views.View;

namespace PELVARA.App.Droid.Framework.Views.Counters
{
	public class InternetStatusDateTimeIncrementor : LinearLayout
	{
		private const int TIMER_INTERVALL_MS = 1000;

		private DTimer _timer;

		private readonly TextView _textView;

		private readonly ImageView _iconView;

		private readonly ImageView _noInternetBackground;

		/// <summary>
		/// This holds the connection state last applied to the icon. It starts as false, but the
		/// first update is always forced.
		/// </summary>
		private bool _hadInternetConnection;

		public InternetStatusDateTimeIncrementor(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			LayoutInflater from = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			from.Inflate(Re.Layout.layout_internet_status_datetime_incrementor, this, attachToRoot: true);
			_textView = FindViewById<TextView>(Re.Id.layout_internet_status_datetime_incrementor_datetime);
			_iconView = FindViewById<ImageView>(Re.Id.wifi_icon);
			_noInternetBackground = FindViewById<ImageView>(Re.Id.wifi_icon_background);
			SetDateAndIcon(true);
		}

		private void SetDateAndIcon(bool forceSet = false)
		{
			// Elapsed fires on a thread-pool thread, so every view change is posted to the main
			// thread.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				_textView.Text = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.ToSwedishDateTimeLongFormat();
				var connected = NetworkService.Instance.HasBackendConnection;
				// Example: the last state was true and the service now reports false, so the icon
				// turns to the red off icon and the background shows. On the next tick the state
				// is still false, so only the time text changes.
				if (forceSet || _hadInternetConnection != connected)
				{
					if (connected)
					{
						_iconView.SetImageResource(Re.Drawable.wifiicon_on);
						_iconView.SetTintColor(Re.Color.blue);
						_noInternetBackground.Visibility = ViewStates.Invisible;
					}
					else
					{
						_iconView.SetImageResource(Re.Drawable.wifiicon_off);
						_iconView.SetTintColor(Re.Color.redAccent);
						_noInternetBackground.Visibility = ViewStates.Visible;
					}
					_hadInternetConnection = connected;
				}
			});
		}

		private void OnTimerElapsed(object sender, System.EventArgs e)
		{
			SetDateAndIcon();
		}

		public void StartTimer()
		{
			// Stopping first prevents two timers from updating the view after repeated StartTimer
			// calls.
			StopTimer();
			_timer = new DTimer()
			{
				AutoReset = true,
				Interval = TIMER_INTERVALL_MS
			};
			_timer.Elapsed += OnTimerElapsed;
			// Refreshing at once means the view is not a second stale waiting for the first tick.
			SetDateAndIcon(true);
			_timer.Start();
		}

		public void StopTimer()
		{
			if (_timer != null)
			{
				_timer.Stop();
				_timer = null;
			}
		}
	}
}
