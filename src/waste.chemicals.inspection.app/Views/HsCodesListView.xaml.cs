/*
 * Shows a list of HS code items and opens a tapped item in a modal detail page. The view model is
 * loaded only on the first appearance. Search-text changes are debounced through a timer that then
 * runs the view model's search command. The search bar gets focus when shown, and a back press
 * hides the search bar before it leaves the page.
 */
using waste.chemicals.inspection.app.Helpers;
using waste.chemicals.inspection.app.Models;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HsCodesListView : BaseHsCodesListView
    {
        /// <summary>
        /// Recreated on every text change and cancelled in OnDisappearing, so a pending search is
        /// dropped when the page goes away.
        /// </summary>
        private Timer _timer;

        public HsCodesListView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Coming back to the page, for example after closing the detail modal, skips reloading
            // and keeps the current results.
            if (ViewModel.IsInitialized)
                return;
        
            ViewModel.Load();
        }

        protected override void OnDisappearing()
        {
            _timer?.Cancel();
            _timer?.Dispose();

            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            if (!ViewModel.IsSearchBarVisible)
                return base.OnBackButtonPressed();
            
            // While the search bar is open, a back press only hides it and is consumed; a second
            // press navigates back.
            ViewModel.IsSearchBarVisible = false;
            return true;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            _timer?.Cancel();
            _timer?.Dispose();
            // Each keystroke replaces the previous timer, so only the last change in a burst of
            // typing starts a search.
            _timer = new Timer(TimerCallback, null, 200, 500);
        }

        private void TimerCallback(object state)
        {
            // Stopping the timer first makes the search run once instead of repeating.
            _timer?.Cancel();
            _timer?.Dispose();
            ViewModel.SearchCommand.Execute(null);
        }

        private void OnSearchBarPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsVisible")
                return;

            // Focusing when the bar appears lets the user type at once.
            if (((SearchBar) sender).IsVisible)
                ((SearchBar) sender).Focus();
            else
                ((SearchBar) sender).Unfocus();
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Anything that is not an HsCodeItem is ignored, including the null selection raised
            // when the selection is cleared just below.
            if (!(e.SelectedItem is HsCodeItem selectedItem))
                return;

            ((ListView)sender).SelectedItem = null;

            var hsCodesEyeView = new HsCodesEyeView
            {
                ViewModel =
                {
                    ItemData = selectedItem
                }
            };

            var navigationPage = new NavigationPage(hsCodesEyeView)
            {
                BarTextColor = Color.White
            };

            await Navigation.PushModalAsync(navigationPage);
        }
    }
}
