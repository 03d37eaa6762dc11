/*
 * Code-behind for a page that shows content sections, a picker for jumping between them, and a
 * list of documents. Picking an entry scrolls the main scroll view to the section bound to the
 * same Id. Tapping a document passes its Id and Type to the platform's IDocument service. Buttons
 * open a form flow, a font-size sheet, or an image viewer as modal pages, and ForceUwpUpdate is
 * called on appearing and after a font change.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EyeView
    {
        public EyeView() {
            InitializeComponent();
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            ForceUwpUpdate();

            // Selecting the first entry fires OnPickerSelectedIndexChanged, so the page starts
            // scrolled to the first section; the null checks skip this when no items are bound.
            if (ContentPicker?.ItemsSource?.Count > 0) {
                ContentPicker.SelectedIndex = 0;
            }
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e) {
            if (!(e.Item is Document document)) return;

            DependencyService.Get<IDocument>().Open(document.Id, document.Type);
        }

        private void CloseOnClicked(object sender, System.EventArgs e) {
            // The pop is not awaited, so the handler returns before the animation ends.
            Navigation.PopModalAsync(true);
        }

        private void OnPickerBindingContextChanged(object sender, System.EventArgs e) {
            if (!(sender is Picker picker)) return;
            
            picker.SelectedIndex = 0;
        }

        private void OnPickerSelectedIndexChanged(object sender, System.EventArgs e) {
            if (!(sender is Picker picker)) return;

            // This walks up exactly three parents to find ContentList, so it depends on how deeply
            // the picker is nested in the XAML.
            var contents = picker.Parent.Parent.Parent.FindByName<StackLayoutList>("ContentList");
            foreach (var view in contents.Children) {
                // Only the first child whose bound Content Id equals the selected string is
                // scrolled to, because of the break.
                if ((view.BindingContext as Content)?.Id != picker.SelectedItem as string) continue;

                MainScroll.ScrollToAsync(view, ScrollToPosition.Start, true);

                break;
            }
        }

        private void OnFlowClicked(object sender, System.EventArgs e) {
            var content = ((Button)sender).BindingContext as Content;

            // If the button has no Content bound, the form gets null as its flow data.
            var page = new NavigationPage(new FormView {ViewModel = {Data = content?.FormFlow}}) {BarTextColor = Color.White};

            Navigation.PushModalAsync(page, true);
        }

        private void OnUpTopClicked(object sender, System.EventArgs e) {
            MainScroll.ScrollToAsync(0, 0, true);
        }

        private async void OnFontSizeClicked(object sender, System.EventArgs e) {
            string action = await DisplayActionSheet("Set font size:", "Cancel", null,
                new[] { "Small", "Default", "Large", "Extra large" });

            // DisplayActionSheet returns null when the sheet is dismissed without a choice.
            if (action == null || action.Equals("Cancel")) return;

            ViewModel.FontSize = action;

            ForceUwpUpdate();
        }

        private async void ForceUwpUpdate() {
            if (!Device.RuntimePlatform.Equals(Device.UWP)) return;
            // Only UWP gets this update. After the delay, a throwaway toolbar item is added and
            // removed to change the toolbar.
            await Task.Delay(150);

            ToolbarItem tb = new ToolbarItem();
            ToolbarItems.Add(tb);
            ToolbarItems.Remove(tb);
        }

        private void OnDoubleTapped(object sender, System.EventArgs e) {
            if (!(sender is CustomImage image)) return;

            ImageView.Images = image.Tag as IList<ImageItem>;
            if (ImageView.Images == null) return;

            // ImageView reads these static values when it appears, so they are set first. If the
            // tapped image isn't in the list, the index is -1.
            ImageView.ImageIndex = ImageView.Images.IndexOf(image.BindingContext as ImageItem);

            var navPage = new NavigationPage(new ImageView()) {BarTextColor = Color.White};

            Navigation.PushModalAsync(navPage, true);
        }
    }
}
