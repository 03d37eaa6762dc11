/*
 * Code-behind for the waste stream library page: every appearance reinitializes the view model,
 * and image taps open modal pages showing either one item's details or a gallery of image sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WasteStreamLibraryView : BaseWasteStreamLibraryView
    {
        public WasteStreamLibraryView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, including the return from the modal pages pushed
            // below.
            ViewModel.Initialize();
        }

        async void OnLookTapped(System.Object sender, System.EventArgs e)
        {
            if (((CustomImage)sender).Tag is not WasteStreamItem item)
            {
                return;
            }

            // The tapped image's Tag holds its WasteStreamItem, which is passed to the detail view
            // through its view model.
            var view = new WasteStreamLibraryEyeView { ViewModel = { Data = item }};
            var page = new NavigationPage(view) { BarTextColor = Color.White };  

            await Navigation.PushModalAsync(page);
        }

        void OnDoubleTapped(System.Object sender, System.EventArgs e)
        {
            if (sender is not CustomImage image)
            {
                return;
            }

            // Images and ImageIndex are set on the ImageView type before a new ImageView is
            // constructed below.
            ImageView.Images = ((IList<string>)image.Tag).Select(source => new ImageItem {Source = source}).ToList();

            if (ImageView.Images == null)
            {
                return;
            }

            // The index points at the entry whose Source equals the tapped image's BindingContext.
            ImageView.ImageIndex = ImageView.Images.IndexOf(ImageView.Images.First(i => i.Source.Equals(image.BindingContext)));

            var page = new NavigationPage(new ImageView()) { BarTextColor = Color.White };

            Navigation.PushModalAsync(page);
        }
    }
}
