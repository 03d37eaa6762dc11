using System;
using System.Linq;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WasteStreamLibraryEyeView : BaseWasteStreamLibraryEyeView
    {
        public WasteStreamLibraryEyeView()
        {
            InitializeComponent();
        }

        // close view
        void CloseOnClicked(object sender, EventArgs e)
        {
            // close this page
            Navigation.PopModalAsync(true);
        }

        void OnUpTopClicked(object sender, EventArgs e)
        {
            // scroll up to top
            MainScroll.ScrollToAsync(0, 0, true);
        }

        // double-tapped event handler
        void OnDoubleTapped(object sender, EventArgs e)
        {
            // create ImageItem list
            ImageView.Images = ViewModel.Data.ImageSources
                .Select(source => new ImageItem { Source = source }).ToList();

            // Images and ImageIndex are set on the ImageView type before the page is built;
            // Position makes the gallery open on the tapped image.
            if (ImageView.Images != null)
            {
                // set index to the position of the current carousel image
                ImageView.ImageIndex = CarouselControl.Position;

                // create navigationpage and set color to white
                var nav = new NavigationPage(new ImageView()) { BarTextColor = Color.White };

                // display image view modally
                Navigation.PushModalAsync(nav, true);
            }
        }

        /// <summary>
        /// The chosen text is stored as-is; null means the sheet was dismissed without a choice.
        /// </summary>
        async void OnFontSizeClicked(object sender, EventArgs e)
        {
            // prompt user for selection
            var action = await DisplayActionSheet(
                "Set font size:",
                "Cancel",
                null,
                "Small",
                "Default",
                "Large",
                "Extra large");

            // close if cancelled
            if (action == null || action.Equals("Cancel"))
                return;

            // set viewmodel
            ViewModel.FontSize = action;

            // force update
            ForceUwpUpdate();
        }

        // force reload carouselpage for uwp
        private async void ForceUwpUpdate()
        {
            // Other platforms skip this and rely on the FontSize binding alone; the delay lets the
            // new sizes apply before relayout.
            if (Device.RuntimePlatform.Equals(Device.UWP))
            {
                // Add delay for css to update height
                await Task.Delay(150);

                // The item is never shown: adding and removing the same instance at once only
                // raises the toolbar change that makes UWP lay the page out again.
                var item = new ToolbarItem();

                // add item to invoke event
                ToolbarItems.Add(item);

                // remove item to invoke event
                ToolbarItems.Remove(item);
            }
        }
    }
}
