/*
 * Shows the waste lists, loading them when the page first appears. When the user taps a list, it
 * opens a WasteListView detail page and passes the selected WasteList to it through that page's
 * view model.
 */
using System;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WasteListsView : BaseWasteListsView
	{
		public WasteListsView()
		{
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Once the view model reports itself initialized, coming back to this page does not
            // load the lists again.
            if (ViewModel.IsInitialized)
            {
                return;
            }

            ViewModel.Load();
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as WasteList;

            // Clearing SelectedItem below raises this event again with a null item, and that
            // second call ends here.
            if (item == null)
            {
                return;
            }

            ((ListView) sender).SelectedItem = null;

            var page = new WasteListView
            {
                ViewModel =
                {
                    Data = item
                }
            };
            await Navigation.PushAsync(page);
        }
    }
}
