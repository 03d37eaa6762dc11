/*
 * Code-behind for a page that shows a flow item and reacts to user input. Tapping a document opens
 * it through a platform service. The eye and flow buttons and a double-tapped image each open a
 * modal page wrapped in a NavigationPage with white bar text. A picker scrolls MainScroll to the
 * content block whose Id matches the chosen entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Interfaces;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataFlowItemView : ContentPage
    {
        public DataFlowItemView()
        {
            InitializeComponent();
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Only Document items are handled; taps on any other item type do nothing.
            if (!(e.Item is Document document)) return;

            DependencyService.Get<IDocument>().Open(document.Id, document.Type);
        }

        void OnLookTapped(object sender, EventArgs e)
        {
            FlowItem flowItem;
            // The image's Tag holds either a FlowItem or a FlowViewModel. A view model is copied
            // into a new FlowItem so EyeView always gets a FlowItem; any other Tag returns early.
            if (!(((CustomImage)sender).Tag is FlowItem))
            {
                var viewModel = ((CustomImage)sender).Tag as FlowViewModel;
                if (viewModel == null) return;

                flowItem = new FlowItem
                {
                    Header = viewModel.Header,
                    Contents = viewModel.Contents,
                    Items = viewModel.Items,
                    Documents = viewModel.Documents,
                };
            }
            else
            {
                flowItem = (FlowItem)((CustomImage)sender).Tag;
            }

            var page = new NavigationPage(new EyeView { ViewModel = { Data = flowItem } })
            {
                BarTextColor = Color.White
            };

            Navigation.PushModalAsync(page, true);
        }

        void OnPickerBindingContextChanged(object sender, EventArgs e)
        {
            var picker = sender as Picker;
            if (picker == null) return;

            // A new binding context resets the picker to its first entry, so the selection-changed
            // handler scrolls to that block.
            picker.SelectedIndex = 0;
        }

        void OnPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = sender as Picker;
            if (picker?.SelectedItem == null) return;

            // Searches from the picker's grandparent for the first StackLayoutList; First throws
            // if there is none.
            var layout = picker.Parent.Parent.Descendants().OfType<StackLayoutList>().First();

            foreach (var child in layout.Children)
            {
                // A child matches when the Id of its bound Content equals the selected string;
                // only the first match is scrolled to.
                if ((child.BindingContext as Content)?.Id != picker.SelectedItem as string) continue;

                MainScroll.ScrollToAsync(child, ScrollToPosition.Center, true);
                break;
            }
        }

        void OnFlowClicked(object sender, EventArgs e)
        {
            var content = ((Button)sender).BindingContext as Content;
            // If the button's context is not Content, FormView receives null Data. The page
            // inherits this page's background colour.
            var page = new NavigationPage(new FormView { ViewModel = { Data = content?.FormFlow }, BackgroundColor = BackgroundColor })
            {
                BarTextColor = Color.White
            };

            Navigation.PushModalAsync(page, true);
        }

        void OnDoubleTapped(object sender, EventArgs e)
        {
            if (!(sender is CustomImage image)) return;

            // The image list and start index must be set before the new ImageView is pushed.
            ImageView.Images = image.Tag as IList<ImageItem>;
            if (ImageView.Images == null) return;

            // IndexOf yields -1 when the tapped item is not in the list.
            ImageView.ImageIndex = ImageView.Images.IndexOf(image.BindingContext as ImageItem);

            var page = new NavigationPage(new ImageView())
            {
                BarTextColor = Color.White
            };

            Navigation.PushModalAsync(page, true);
        }
    }
}
