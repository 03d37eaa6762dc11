using System.ComponentModel;
using waste.chemicals.inspection.app.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChemicalsListView : BaseChemicalsListView
    {
        private Timer _timer;

        public ChemicalsListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning to the page keeps the loaded list instead of reloading it.
        /// </summary>
        protected override void OnAppearing()
        {
            // Execute base implementation
            base.OnAppearing();

            // View model is already initialized
            if (ViewModel.IsInitialized)
                return;

            // Load chemicals
            ViewModel.Load();
        }

        protected override void OnDisappearing()
        {
            // Cancel timer
            _timer?.Cancel();
            // Stops a pending search from running after the page has gone.
            _timer?.Dispose();

            // Call base implementation
            base.OnDisappearing();
        }

        /// <summary>
        /// While the search bar is shown, back hides it instead of leaving the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Check if search bar is visible
            if (ViewModel.IsSearchBarVisible == false)
                return base.OnBackButtonPressed();

            // Hide search bar
            ViewModel.IsSearchBarVisible = false;

            // Back button pressed is handled
            return true;
        }

        private void OnSearchBarPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Check property name is correct
            if (e.PropertyName != "IsVisible")
                return;

            // Search bar is visible
            if (((SearchBar)sender).IsVisible)
            {
                // Focus on search bar
                ((SearchBar)sender).Focus();

                // Return
                return;
            }

            // Un focus from search bar
            ((SearchBar) sender).Unfocus();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Cancel timer
            _timer?.Cancel();
            // Each keystroke drops the pending timer, so only the last edit within the delay
            // reaches SearchCommand.
            _timer?.Dispose();

            // Create new timer and search chemicals
            _timer = new Timer(TimerCallback, null, 200, 500);
        }

        private void TimerCallback(object state)
        {
            // Cancel timer
            _timer?.Cancel();
            // The timer stops itself before searching, so one pause in typing triggers a single
            // search rather than a repeating one.
            _timer?.Dispose();

            // Search chemicals
            ViewModel.SearchCommand.Execute(null);
        }
    }
}
