/*
 * Starts the app with a new RootPage as the main page and, when the app sleeps, passes null to the
 * navigation service's page setter.
 */
using waste.chemicals.inspection.app.Services;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app
{
    public partial class App : Application
    {

        public App()
        {
            // Runs before SetMainPage so the XAML-declared application resources exist when
            // RootPage is built.
            InitializeComponent();

            SetMainPage();
        }

        void SetMainPage() => MainPage = new RootPage();

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
            NavigationService.SetNavPage(null);
        }

        protected override void OnResume()
        {
        }
    }
}
