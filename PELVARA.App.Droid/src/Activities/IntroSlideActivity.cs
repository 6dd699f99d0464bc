/*
 * Shows a swipeable series of intro slides with back and forward buttons and a dot indicator. The
 * launching intent supplies two extras: whether to go on to MainActivity at the end, and the last
 * build version started, which the adapter uses to choose the slides. A page change callback keeps
 * the buttons' icons, visibility and accessibility text in step with the current page. The forward
 * button advances through the slides. On the last slide it either starts MainActivity or finishes
 * this activity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Adapter;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using PELVARA.App.Droid.Adapters.Intro;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Activities
{
	/// <summary>
	/// NoHistory keeps this activity out of the back stack, so it is gone once MainActivity is
	/// started from it.
	/// </summary>
	[Activity(Theme = "@style/ULTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class IntroSlideActivity : AppCompatActivity
	{
		private SlideFragmentAdapter _adapter;
		private ViewPager2 _viewPager;
		private ImageButton _back;
		private ImageButton _forward;
		private OnPageChangeCallBack callback;
		private bool _continueToMain;
		private int _lastStartedBuildVersion;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.IntroSlideLayout);
			_continueToMain = Intent.GetBooleanExtra(CustomApplication.IntroContinueToMainKey, false);
			// A missing extra gives -1, which the adapter treats the same as any value of 0 or
			// less: it shows the new user slides.
			_lastStartedBuildVersion = Intent.GetIntExtra(Constants.Instance.LastBuildVersionStartedKey, -1);

			_adapter = new SlideFragmentAdapter(SupportFragmentManager, Lifecycle, _lastStartedBuildVersion);

			_viewPager = FindViewById<ViewPager2>(Resource.Id.IntroSlidesViewPager2);
			_viewPager.Adapter = _adapter;

			var tabLayout = FindViewById<TabLayout>(Resource.Id.Intro_Slides_DotsIndicator);
			// The mediator makes one tab per adapter item and follows the pager's position. The
			// strategy leaves each tab without text, so only the dots show.
			var tabLayoutMediator = new TabLayoutMediator(tabLayout, _viewPager, new DotIndicatorTabConfigurationStrategy());
			tabLayoutMediator.Attach();

			_back = FindViewById<ImageButton>(Resource.Id.BackButton);
			_back.ContentDescription = Strings.accessibilityIntroBack;
			_forward = FindViewById<ImageButton>(Resource.Id.ForwardButton);
			_forward.ContentDescription = Strings.accessibilityIntroForward;
			// The callback gets the same buttons and adapter so it can change them on each page
			// selection.
			callback ??= new OnPageChangeCallBack(_back, _forward, _adapter);
			_viewPager.RegisterOnPageChangeCallback(callback);
			_back.Click += OnBackClick;
			_forward.Click += OnForwardClick;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Unregistering stops the pager from keeping the callback, and with it the buttons,
			// after the activity is destroyed.
			_viewPager.UnregisterOnPageChangeCallback(callback);
		}

		private void OnBackClick(object sender, EventArgs e)
		{
			if (_viewPager.CurrentItem > 0)
			{
				_viewPager.SetCurrentItem(_viewPager.CurrentItem - 1, true);
			}
		}

		private void OnForwardClick(object sender, EventArgs e)
		{
			// With 3 slides, forward on positions 0 and 1 moves to the next page, and on position
			// 2 leaves the intro. With no slides, 0 < -1 is false, so the first tap leaves at
			// once.
			if (_viewPager.CurrentItem < _viewPager.Adapter.ItemCount - 1)
			{
				_viewPager.SetCurrentItem(_viewPager.CurrentItem + 1, true);
			}
			else
			{
				if (_continueToMain)
				{
					StartActivity(typeof(MainActivity));
				}
				else
				{
					Finish();
				}
			}
		}

		/// <summary>
		/// The Export attribute lets Java code call this method by the name DismissIntro.
		/// </summary>
		[Java.Interop.Export("DismissIntro")]
		public void DismissIntro()
		{
			StartActivity(typeof(MainActivity));
		}

		private class OnPageChangeCallBack : ViewPager2.OnPageChangeCallback
		{
			private readonly ImageButton _back;
			private readonly ImageButton _forward;
			private readonly FragmentStateAdapter _adapter;

			public OnPageChangeCallBack(ImageButton back, ImageButton forward, FragmentStateAdapter adapter)
			{
				_back = back;
				_forward = forward;
				_adapter = adapter;
			}

			/// <summary>
			/// Invisible hides the back button but keeps its space, so the layout does not shift.
			/// </summary>
			public override void OnPageSelected(int position)
			{
				// First slide
				if (position == 0)
					_back.Visibility = ViewStates.Invisible;
				else
					_back.Visibility = ViewStates.Visible;

				// last slide
				if (position >= _adapter.ItemCount - 1)
				{
					// On the last slide the forward button becomes a close button. Its
					// accessibility text changes to match.
					_forward.SetImageResource(Resource.Drawable.icn_closebutton_light);
					_forward.ContentDescription = Strings.accessibilityIntroClose;
				}
				else
				{
					_forward.SetImageResource(Resource.Drawable.icn_forwardarrow_light);
					_forward.ContentDescription = Strings.accessibilityIntroForward;
				}
			}
		}

		private class DotIndicatorTabConfigurationStrategy : Java.Lang.Object, TabLayoutMediator.ITabConfigurationStrategy
		{
			public void OnConfigureTab(TabLayout.Tab tab, int position)
			{ }
		}
	}
}
