using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    /// <summary>
    /// Content page that creates its view model and makes it the binding context.
    /// </summary>
    public class GenericContentPage<T> : ContentPage where T : BaseViewModel, new()
    {
        private T _viewModel;

        public GenericContentPage()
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
            // A tab appears after the tabbed page that holds it, which has sent the message.
            if (!(Parent is TabbedPage))
                MessagingCenter.Send<Page>(this, "OnAppearing");
        }
    }
}
