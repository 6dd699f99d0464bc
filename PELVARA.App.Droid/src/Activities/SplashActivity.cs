/*
 * Launcher activity shown in portrait with a splash theme, and dropped from the back stack once it
 * leaves (NoHistory). On creation it starts AppCenter, initializes the MAUI application model,
 * checks Google Play Services, and then, on the main thread, awaits the startup user sync. Only
 * after that sync finishes does it read the stored last-started build number and open either the
 * intro slides or the main activity.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Microsoft.AppCenter.Crashes;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Helpers.IntroSlide;
using Application = Android.App.Application;
using Bundle = Android.OS.Bundle;
using Constants = PELVARA.App.Portable.Constants;
using Log = Android.Util.Log;
using Toolbar = Android.Widget.Toolbar;

namespace PELVARA.App.Droid.Activities;

[Activity(Theme = "@style/Theme.Splash", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
public class SplashActivity : AppCompatActivity
{
    protected override void OnCreate(Bundle bundle)
    {
        AppCenterHelper.InitAppCenter();

        // Initializes the MAUI ApplicationModel with this activity and its saved state; the
        // MainThread calls below come from the same library.
        Microsoft.Maui.ApplicationModel.Platform.Init(this, bundle);

        base.OnCreate(bundle);

        // The return value is unused here. What this call does is show a toast and, for errors
        // that can't be resolved, call Finish().
        IsPlayServicesAvailable();

        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
                                                                           {
                                                                               // The host Application is assumed to be a
                                                                               // CustomApplication. The sync is awaited so the
                                                                               // intro-or-main choice runs only after it completes.
                                                                               await (base.Application as CustomApplication)!.StartUpUserSync();
                                                                               CheckIfIntroOrNot();
                                                                           });
    }
        
    private void CheckIfIntroOrNot()
    {
        // Yields -1 when the key has never been stored, so a first launch takes the first branch
        // below.
        var lastBuildStarted = CustomApplication.GetIntPreference(CustomApplication.LastBuildVersionStartedKey, -1);
        Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
                                                                           {
                                                                               // Example: stored value -1 with ShowIntroSlides true
                                                                               // opens the intro from the start. If ShowIntroSlides
                                                                               // is false, the second branch fails too, and the
                                                                               // main activity opens.
                                                                               if (lastBuildStarted <= 0 && Constants.Instance.ShowIntroSlides)
                                                                               {
                                                                                   // Start Intro with indication of continue to Main
                                                                                   var intent = new Intent(this, typeof(IntroSlideActivity));
                                                                                   intent.PutExtra(CustomApplication.IntroContinueToMainKey, true);
                                                                                   StartActivity(intent);
                                                                               }
                                                                               else if (IntroSlides.IsNewSlidesAddedSince(lastBuildStarted) && Constants.Instance.ShowIntroSlides && lastBuildStarted != 1)
                                                                               {
                                                                                   // Start Intro with indication of continue to Main, incl IntroVersion
                                                                                   var intent = new Intent(this, typeof(IntroSlideActivity));
                                                                                   intent.PutExtra(CustomApplication.IntroContinueToMainKey, true);
                                                                                   // This extra uses the key from Constants.Instance,
                                                                                   // while the value was read with CustomApplication's
                                                                                   // key at the top of this method.
                                                                                   intent.PutExtra(Constants.Instance.LastBuildVersionStartedKey, lastBuildStarted);
                                                                                   StartActivity(intent);
                                                                               }
                                                                               else
                                                                               {
                                                                                   // Reached when intro slides are disabled, or when a
                                                                                   // previously started build has no newer slides.
                                                                                   StartActivity(typeof(MainActivity));
                                                                               }

                                                                           });
    }

    /// <summary>
    /// On success it returns true with no side effects. A user-resolvable error only shows a toast,
    /// and the activity stays open. Any other error shows the same toast and finishes the activity.
    /// Both failure paths log and return false.
    /// </summary>
    public bool IsPlayServicesAvailable()
    {
        var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
        if (resultCode != ConnectionResult.Success)
        {
            if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                Android.Widget.Toast.MakeText(ApplicationContext, GoogleApiAvailability.Instance.GetErrorString(resultCode), Android.Widget.ToastLength.Long).Show();
            else
            {
                Android.Widget.Toast.MakeText(ApplicationContext, GoogleApiAvailability.Instance.GetErrorString(resultCode), Android.Widget.ToastLength.Long).Show();
                Finish();
            }

            Log.Debug("GooglePlayServices", "Google Play Services is not available");
            return false;
        }

        return true;
    }

}
