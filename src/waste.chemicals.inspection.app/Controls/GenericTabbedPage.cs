using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    /// <summary>
    /// Tabbed page that creates its view model and makes it the binding context of every tab.
    /// </summary>
    public class GenericTabbedPage<T> : TabbedPage where T : BaseViewModel, new()
    {
        private T _viewModel;

        public GenericTabbedPage()
        {
            ViewModel = new T();
        }

        public T ViewModel
        {
            get => _viewModel;
            set => BindingContext = _viewModel = value;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Send<Page>(this, "OnAppearing");
        }
    }
}
