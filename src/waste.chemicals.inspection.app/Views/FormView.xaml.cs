/*
 * Page that reloads its view model whenever it is shown, opens tapped documents through a platform
 * document service, scrolls to newly added children, and closes by popping the modal stack.
 */
using System;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FormView : BaseFormView
    {
        public FormView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.Load();
        }

        private void CloseOnClicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync(true);
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var doc = e.Item as Doc;
            // Taps on items that are not a Doc are ignored.
            if (doc == null)
                return;

            DependencyService.Get<IDocument>().Open(doc.Id, doc.Type);
        }

        private async void OnLastChildAdded(object sender, Element e)
        {
            // Animates the scroll so the added child's top edge is brought into view.
            await MainScrollView.ScrollToAsync(e, ScrollToPosition.Start, true);
        }
    }
}
