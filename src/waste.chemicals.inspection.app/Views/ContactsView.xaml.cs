/*
 * Builds the XAML-defined page and, on each appearance, initializes its view model once.
 */
using waste.chemicals.inspection.app.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.Resources;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactsView : BaseContactsView
    {
        public ContactsView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Appearing fires on every return to the page, so this guard keeps Initialize from
            // running again.
            if (ViewModel.IsInitialized)
            {
                return;
            }
      
            ViewModel.Initialize();
        }
    }
}
