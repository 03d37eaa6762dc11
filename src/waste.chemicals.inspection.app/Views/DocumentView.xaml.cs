/*
 * Adds one tab per document item once the view model initializes, then removes the page that was
 * first before those tabs. Back presses close an open item search bar before navigating.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentView : BaseDocumentView
    {
        public DocumentView()
        {
            InitializeComponent();            
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing stops this page from building tabs when it is hidden.
            ViewModel.Initialized -= OnInitialized;
            
            base.OnDisappearing();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Once initialized, the page keeps its existing tabs when shown again.
            if (ViewModel.IsInitialized) return;

            ViewModel.Initialized += OnInitialized;
            ViewModel.Initialize();
        }

        protected override bool OnBackButtonPressed()
        {
            foreach (var item in ViewModel.Items)
            {
                // Each press closes only the first visible search bar and cancels navigation.
                if (item.IsSearchBarVisible)
                {
                    item.IsSearchBarVisible = false;
                    return true;
                }
            }

            return base.OnBackButtonPressed();
        }

        private void OnInitialized(object sender, EventArgs eventArgs)
        {
            foreach (var item in ViewModel.Items)
            {
                DocListView page = null;
                // Off UWP the page is built here; on UWP it is built inside the main-thread
                // callback.
                if (Device.RuntimePlatform != Device.UWP)
                {
                    page = new DocListView { BindingContext = item, ViewModel = item };
                }               

                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Device.RuntimePlatform == Device.UWP)
                    {
                        page = new DocListView { BindingContext = item, ViewModel = item };
                    }
                    Children.Add(page);
                });
            }

            // This is queued after every add, so index 0 is the child that existed before these
            // tabs.
            Device.BeginInvokeOnMainThread(() => Children.RemoveAt(0));
        }
    }
}
