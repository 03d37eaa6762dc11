/*
 * Drives a document list page: selecting a row opens that document through the IDocument
 * dependency service, typing restarts a shared timer whose callback runs the view model's search
 * command, and showing or hiding the search bar moves focus to or from it.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocListView : BaseDocListView
    {
        private Helpers.Timer _timer;

        public DocListView()
        {
            InitializeComponent();
        }
        protected override void OnDisappearing()
        {
            // Cancels and disposes any pending search timer when the page leaves the screen.
            _timer?.Cancel();
            _timer?.Dispose();
            base.OnDisappearing();
        }
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Also returns on the null selection raised when the selection is cleared below.
            if (!(e.SelectedItem is Document document))
                return;

            ((ListView) sender).SelectedItem = null;

            DependencyService.Get<IDocument>().Open(document.Id, document.Type);
        }
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Replacing the timer on each keystroke restarts the wait, so search follows a pause
            // in typing.
            _timer?.Cancel();
            _timer?.Dispose();
            _timer = new Helpers.Timer(TimerCallback, null, 200, 500);
        }

        private void TimerCallback(object state)
        {
            // Stops its own timer before searching, so that timer does not trigger the search
            // again.
            _timer?.Cancel();
            _timer?.Dispose();
            ViewModel.SearchCommand.Execute(null);
        }

        private void OnSearchBarPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only visibility changes move focus; other property changes are ignored.
            if (e.PropertyName != "IsVisible")
                return;

            if (((SearchBar) sender).IsVisible)
                ((SearchBar) sender).Focus();
            else
                ((SearchBar) sender).Unfocus();
        }
    }
}
