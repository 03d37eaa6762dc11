using Android.App;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

namespace waste.chemicals.inspection.app.Droid
{
    /// <summary>
    /// Started by the splash screen; hosts the shared app.
    /// </summary>
    [Activity(Theme = "@style/MainTheme")]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // DocumentService asks for storage permissions through the current activity.
            CrossCurrentActivity.Current.Init(this, bundle);
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());
        }
    }
}
