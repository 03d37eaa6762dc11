/*
 * Opens a detail page for a characteristic item when the user taps either the item itself or one
 * of its images in a list. Every time the page appears, the view model is initialized. Both
 * selection handlers then clear the list selection, put the chosen item into a new
 * CharacteristicEyeView, wrap that view in a NavigationPage and push it modally.
 */
using System;
using System.Linq;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CharacteristicsView : BaseCharacteristicsView
    {
        public CharacteristicsView ()
        {
            InitializeComponent ();

            // The bar text is set to gray only on iOS; other platforms keep the default color.
            if (Device.RuntimePlatform == Device.iOS)
                this.BarTextColor = Color.Gray;
        }

        protected override void OnAppearing ()
        {
            base.OnAppearing ();
            // This runs on every appearance, including when a pushed modal page is closed.
            ViewModel.Initialize ();
        }

        private async void OnItemSelected (object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as CharacteristicItem;
            // A null selection is ignored, including the one raised when the handler clears the
            // selection below.
            if (item == null)
                return;

            ((ListView)sender).SelectedItem = null;

            var eyeView = new CharacteristicEyeView {
                ViewModel = {
                    ItemData = item
                }
            };
            var navigationPage = new NavigationPage(eyeView);
            // The modal page gets its own navigation bar with white text.
            navigationPage.BarTextColor = Color.White;
            await Navigation.PushModalAsync(navigationPage);
        }

        private async void OnImageSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var imageItem = e.SelectedItem as ImageItem;
            if (imageItem == null)
                return;

            ((ListView)sender).SelectedItem = null;

            // The item that owns the tapped image is found by checking its ADR images and then its
            // IMDG images, which may be null. If no item contains the image, First throws
            // InvalidOperationException.
            var item = ViewModel.Items.First(i => i.AdrImages.Contains(imageItem) || (i.ImdgImages != null && i.ImdgImages.Contains(imageItem)));

            var eyeView = new CharacteristicEyeView {
                ViewModel = {
                    ItemData = item
                }
            };
            var navigationPage = new NavigationPage(eyeView);
            navigationPage.BarTextColor = Color.White;
            await Navigation.PushModalAsync(navigationPage);
        }
    }
}
