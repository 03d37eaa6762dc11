/*
 * Code-behind for a page that lists waste items. On first appearance it loads the view model, and
 * it opens a modal detail page for a tapped item or for the list's header data. Each search
 * keystroke restarts a timer whose callback runs the search command, and the back button closes an
 * open search bar before leaving the page. The `_timer` field is shared by text changes, the
 * callback and page disappearance; each cancels and disposes the current timer first.
 */
using System;
using System.ComponentModel;
using waste.chemicals.inspection.app.Enums;
using waste.chemicals.inspection.app.Helpers;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WasteListView
    {
        private Timer _timer;

        public WasteListView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The load runs only until the view model reports it is initialized, so coming back to
            // this page keeps the list already loaded.
            if (ViewModel.IsInitialized)
            {
                return;
            }

            ViewModel.Load();
        }

        protected override void OnDisappearing()
        {
            // Stops a pending search so its callback cannot run the search after the page has
            // gone.
            _timer?.Cancel();
            _timer?.Dispose();

            base.OnDisappearing();
        }

        // ReSharper disable once UnusedParameter.Local
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises this event again with null, and this check
            // ignores that call; the clearing also lets the same row be tapped twice in a row.
            if (!(e.SelectedItem is WasteListItem data))
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;

            var wasteListLookView = new WasteListLookView
            {
                ViewModel =
                {
                    ItemData = data
                }
            };

            var navigationPage = new NavigationPage(wasteListLookView)
            {
                BarTextColor = Color.White
            };
            
            await Navigation.PushModalAsync(navigationPage);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the first press only hides the search
            // bar.
            if (!ViewModel.IsSearchBarVisible)
            {
                return base.OnBackButtonPressed();
            }

            ViewModel.IsSearchBarVisible = false;
            return true;
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            _timer?.Cancel();
            _timer?.Dispose();

            // Each keystroke replaces the timer: typing three letters quickly cancels two timers,
            // and only the third reaches its callback.
            _timer = new Timer(TimerCallback, null, 200, 500);
        }

        private void TimerCallback(object state)
        {
            // The timer is stopped before searching, so this timer's search runs once.
            _timer?.Cancel();
            _timer?.Dispose();

            ViewModel.SearchCommand.Execute(null);
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnSearchBarPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(SearchBar.IsVisible))
            {
                return;
            }

            // The search bar takes focus when shown and gives it up when hidden.
            if (((SearchBar) sender).IsVisible)
            {
                ((SearchBar)sender).Focus();
                return;
            }

            ((SearchBar)sender).Unfocus();
        }

        // ReSharper disable once UnusedParameter.Local
        private async void OnLookTapped(object sender, EventArgs e)
        {
            // The header view gets the view model's whole `Data`, not a single row.
            var header = new WasteListHeaderLookView
            {
                ViewModel =
                {
                    ItemData = ViewModel.Data
                }
            };

            var navigationPage = new NavigationPage(header)
            {
                BarTextColor = Color.White
            };

            await Navigation.PushModalAsync(navigationPage);
        }
    }
}
