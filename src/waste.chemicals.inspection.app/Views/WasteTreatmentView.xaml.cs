/*
 * Sets up a tabbed view with gray bar text on iOS, and loads its view model's data the first time
 * the page appears, skipping the load once the view model reports it is initialized.
 */
namespace waste.chemicals.inspection.app.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WasteTreatmentView : BaseWasteTreatmentView
    {
        public WasteTreatmentView()
        {
            InitializeComponent();
            InitializeTabs();
            if (Device.RuntimePlatform == Device.iOS)
            {
                BarTextColor = Color.Gray;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing runs each time the page is shown again, so this guard keeps Load from
            // running more than once.
            if (ViewModel.IsInitialized)
            {
                return;
            }
            ViewModel.Load();
        }
    }
}
