/*
 * Builds the country tabs once the view model has initialized, with one CountryListView per
 * view-model item, and uses the back button to hide open search bars. OnAppearing starts
 * initialization only once, and OnDisappearing unsubscribes. OnInitialized then queues the page
 * changes onto the main thread.
 */
namespace waste.chemicals.inspection.app.Views
{
    using System;
    using ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountryView : BaseCountryView
    {
        public CountryView()
        {
            this.InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (this.ViewModel.IsInitialized)
            {
                return;
            }

            // Subscribing before calling Initialize means an Initialized event raised during that
            // call is still handled.
            this.ViewModel.Initialized += this.OnInitialized;
            this.ViewModel.Initialize();
        }

        protected override void OnDisappearing()
        {
            this.ViewModel.Initialized -= this.OnInitialized;
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Bars are hidden in order until an item with a hidden bar is found, and back
            // navigation then proceeds. For items [visible, hidden], the first bar is hidden and
            // the page navigates back. If every bar was visible, or there are no items, the back
            // press is consumed.
            foreach (var item in this.ViewModel.Items)
            {
                if (!item.IsSearchBarVisible)
                {
                    return base.OnBackButtonPressed();
                }

                item.IsSearchBarVisible = false;
            }

            return true;
        }

        private void OnInitialized(object sender, EventArgs eventArgs)
        {
            foreach (var item in this.ViewModel.Items)
            {
                CountryListView page = null;
                // On UWP the page is created inside the main-thread callback. Other platforms
                // create it on the calling thread.
                if (Device.RuntimePlatform != Device.UWP)
                {
                    page = new CountryListView
                    {
                        BindingContext = item,
                        ViewModel = item
                    };
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Device.RuntimePlatform == Device.UWP)
                    {
                        page = new CountryListView
                        {
                            BindingContext = item,
                            ViewModel = item
                        };
                    }

                    this.Children.Add(page);
                });
            }

            // This is queued after every add, so it removes the tab that was first before these
            // pages were added.
            Device.BeginInvokeOnMainThread(() =>
            {
                this.Children.RemoveAt(0);
            });
        }
    }
}
