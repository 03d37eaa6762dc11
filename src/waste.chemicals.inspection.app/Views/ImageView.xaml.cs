/*
 * Shows images in a carousel and keeps the view model's selected item matched to the visible
 * image. The image list and start index are static and shared by every instance, so they must be
 * set before the page appears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageView : BaseImageView
    {
        public static IList<ImageItem> Images;
        public static int ImageIndex;

        public ImageView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.Initialize(Images); 
            CarouselControl.Position = ImageIndex;
        }
 
        void CloseOnClicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync(true);
        }

        void OnCarouselPropertyChanged(object sender, PropertyChangedEventArgs e)
        { 
            // Only position changes are handled. The selection update is posted to the main thread
            // and reads Images at the carousel's current index.
            if (!e.PropertyName.Equals("Position"))
                return;
            Xamarin.Forms.Device.BeginInvokeOnMainThread(
                () =>
                { ViewModel.SelectedItem = Images[CarouselControl.Position]; });
        } 
    }
}
