/*
 * Debounces typing in the search bar: each text change discards the pending timer and starts a new
 * one, and the timer's callback stops itself before running the view model's search command.
 * Changes in the search bar's visibility move focus onto it or away from it.
 */
using waste.chemicals.inspection.app.Helpers;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountryListView : BaseCountryListView
    {
        Timer _timer;

        public CountryListView()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            // Stops any pending search timer so its callback cannot run after the page has left.
            _timer?.Cancel();
            _timer?.Dispose();

            base.OnDisappearing();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Discarding the previous timer restarts the wait on every keystroke.
            _timer?.Cancel();
            _timer?.Dispose();

            _timer = new Timer(TimerCallback, null, 200, 500);
        }

        private void TimerCallback(object state)
        {
            _timer?.Cancel();
            _timer?.Dispose();

            ViewModel.SearchCommand.Execute(null);
        }

        private void OnSearchBarPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only visibility changes matter here.
            if (e.PropertyName != nameof(IsVisible))
            {
                return;
            }

            if (((SearchBar)sender).IsVisible)
            {
                ((SearchBar)sender).Focus();
            }
            else
            {
                ((SearchBar)sender).Unfocus();
            }
        }
    }
}
