/*
 * Code-behind for a modal page showing an item's characteristics. Toolbar handlers close the
 * modal, scroll to the top, or let the user pick a font size that is stored on the view model.
 * Double-tapping the ADR or IMDG carousel opens a full-screen image viewer at that carousel's
 * position, with the images passed through static fields on ImageView.
 */
using System;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CharacteristicEyeView : BaseCharacteristicEyeView
    {
        public CharacteristicEyeView()
        {
            InitializeComponent();
        }

        private void CloseOnClicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }

        private void OnUpTopClicked(object sender, EventArgs e)
        {
            MainScroll.ScrollToAsync(0.0, 0.0, true);
        }

        private async void OnFontSizeClicked(object sender, EventArgs e)
        {
            var result = await DisplayActionSheet("Set font size:", "Cancel", null, "Small", "Default", "Large", "Extra large");
            // A null or "Cancel" result leaves the font size as it was.
            if (result == null || result.Equals("Cancel"))
                return;

            ViewModel.FontSize = result;

            ForceUwpUpdate();
        }

        private async void ForceUwpUpdate()
        {
            // This runs only on UWP, and only after a short pause, and it leaves the toolbar
            // unchanged.
            if (!Device.RuntimePlatform.Equals(Device.UWP))
                return;

            await Task.Delay(150);

            var item = new ToolbarItem();
            ToolbarItems.Add(item);
            ToolbarItems.Remove(item);
        }

        private void OnAdrDoubleTapped(object sender, EventArgs e)
        {
            // ImageView reads these static values when it appears, so set them before showing the
            // page.
            ImageView.Images = ViewModel.ItemData.AdrImages;
            // If there are no ADR images, no viewer opens, but the static Images field is still
            // left null.
            if (ImageView.Images == null)
                return;

            // The viewer starts at the image shown in the carousel, so position 2 opens the third
            // image.
            ImageView.ImageIndex = AdrCarouselControl.Position;
            var nav = new NavigationPage(new ImageView())
                        {BarTextColor = Color.White};
            Navigation.PushModalAsync(nav);
        }

        private void OnImdgDoubleTapped(object sender, EventArgs e)
        {
            // This follows the same flow as the ADR handler, using the IMDG images and carousel.
            ImageView.Images = ViewModel.ItemData.ImdgImages;
            if (ImageView.Images == null)
                return;

            ImageView.ImageIndex = ImdgCarouselControl.Position;
            var nav = new NavigationPage(new ImageView())
            { BarTextColor = Color.White };
            Navigation.PushModalAsync(nav);
        }
    }
}
