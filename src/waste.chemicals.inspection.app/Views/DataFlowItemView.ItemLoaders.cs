/*
 * Builds, in code, the item views for a carousel of images and a list of documents. The image
 * template stacks an italic description over a double-tappable image, taking its source and
 * image-list tag from bindings. The document template lays an icon and a title side by side inside
 * a ViewCell. The icon's converter is found by a resource lookup that tries the page first, then
 * the application.
 */
using System;
using CarouselView.FormsPlugin.Abstractions;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Views
{
    public partial class DataFlowItemView : ContentPage
    {
        /// <summary>
        /// The carousel argument serves only as the binding source for the image list; description
        /// and source bind to each item.
        /// </summary>
        object LoadImageItemTemplate(object carousel)
        {
            var layout = new StackLayout();

            var description = new Label
            {
                FontAttributes = FontAttributes.Italic,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            description.SetBinding(Label.TextProperty, "Description");
            layout.Children.Add(description);

            var image = new CustomImage
            {
                Margin = new Thickness(0, 0, 0, 24),
                Aspect = Aspect.AspectFill,
                DownsampleWidth = 200,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            image.DoubleTapped += OnDoubleTapped;
            image.SetBinding(CustomImage.SourceProperty, "Source");
            // The tag is bound to the full image list of the carousel's binding context, so
            // OnDoubleTapped can open the viewer on all of them, starting at this one.
            image.SetBinding(CustomImage.TagProperty, new Binding("BindingContext.Images", source: carousel));
            layout.Children.Add(image);

            return layout;
        }

        /// <summary>
        /// Each row binds to its item's Type and Title.
        /// </summary>
        object LoadDocumentItemTemplate()
        {
            var layout = new StackLayout
            {
                Margin = new Thickness(5),
                Orientation = StackOrientation.Horizontal
            };

            var icon = new Image
            {
                Margin = new Thickness(0, 0, 5, 0),
                Aspect = Aspect.AspectFit,
                HeightRequest = 24
            };
            // If no resource has this key, null is cast and the binding gets no converter, while a
            // resource of another type makes the cast throw.
            icon.SetBinding(Image.SourceProperty, new Binding("Type", converter: (IValueConverter)FindResourceOrDefault("DocTypeToImageConverter")));
            layout.Children.Add(icon);

            var title = new Label
            {
                FontSize = 16,
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center
            };
            title.SetBinding(Label.TextProperty, "Title");
            layout.Children.Add(title);

            return new ViewCell { View = layout };
        }

        /// <summary>
        /// Page resources win over application ones for the same key, and null comes back when
        /// neither has it or Application.Current is null.
        /// </summary>
        object FindResourceOrDefault(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }

    /// <summary>
    /// Adds no members; it only fixes the generic page type to DocumentListViewModel.
    /// </summary>
    public class BaseDocListView : GenericContentPage<DocumentListViewModel>
    {

    }
}
