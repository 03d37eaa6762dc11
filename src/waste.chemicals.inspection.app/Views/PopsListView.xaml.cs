/*
 * Page for the list view model that loads data once, debounces search text input into the search
 * command, and closes an open search bar on back press. Each text change replaces any pending
 * timer. Only when a timer's callback runs is the search executed. Visibility changes of the
 * search bar move keyboard focus to it or away from it.
 */
using System.ComponentModel;
using waste.chemicals.inspection.app.Helpers;
using waste.chemicals.inspection.app.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable once CheckNamespace
namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopsListView : BasePopsListView
    {
        /// <summary>
        /// Holds the pending search timer; it is null until the first text change.
        /// </summary>
        private Helpers.Timer _timer;

        public PopsListView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Returning to this page keeps already loaded data instead of reloading it.
            if (ViewModel.IsInitialized)
            {
                return;
            }
            ViewModel.Load();
        }

        protected override void OnDisappearing()
        {
            // Stops any pending search so it does not run after the page has left the screen.
            _timer?.Cancel();
            _timer?.Dispose();
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Back hides an open search bar and consumes the press; otherwise it uses the default
            // navigation.
            if (!ViewModel.IsSearchBarVisible)
            {
                return base.OnBackButtonPressed();
            }
            ViewModel.IsSearchBarVisible = false;
            return true;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            _timer?.Cancel();
            _timer?.Dispose();
            // Cancelling the previous timer first means rapid typing keeps pushing the search back
            // until input pauses.
            _timer = new Helpers.Timer(TimerCallback, null, 200, 500);
        }

        private void TimerCallback(object state)
        {
            _timer?.Cancel();
            _timer?.Dispose();
            ViewModel.SearchCommand.Execute(null);
        }

        private void OnSearchBarPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(SearchBar.IsVisible))
            {
                return;
            }
            // Showing the bar focuses it, and hiding it removes focus.
            if (((SearchBar) sender).IsVisible)
            {
                ((SearchBar) sender).Focus();
            }
            else
            {
                ((SearchBar) sender).Unfocus();
            }
        }
    }
}
