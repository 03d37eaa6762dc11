/*
 * Launcher activity that shows the splash theme and immediately starts MainActivity. NoHistory
 * keeps it off the back stack, so pressing Back in MainActivity does not return to the splash.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;
using waste.chemicals.inspection.app.Droid;
using waste.chemicals.inspection.app.Droid.Services;
using waste.chemicals.inspection.app.Interfaces;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Droid
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashScreenActivity : global::Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // OnCreate sets no layout, so only the theme's window background is shown until
            // MainActivity appears.
            StartActivity(typeof(MainActivity));
        }
    }
}
