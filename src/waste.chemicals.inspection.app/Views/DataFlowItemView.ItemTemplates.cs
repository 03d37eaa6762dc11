/*
 * Builds, in code, the data templates for the page's image carousel, document list and group
 * headers, plus a resource lookup they rely on. Each template binds its controls to properties of
 * the item it renders. The image template also binds each image's tag to the carousel's own Images
 * collection and sends double taps to OnDoubleTapped. FindResourceOrNull looks in the page's
 * resources before the application's.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using CarouselView.FormsPlugin.Abstractions;

namespace waste.chemicals.inspection.app.Views
{
    public partial class DataFlowItemView : ContentPage
    {
        DataTemplate CreateImageItemTemplate(object carousel)
        {
            // The factory runs once for each realized item, so every item gets its own controls
            // and its own DoubleTapped subscription.
            return new DataTemplate(() =>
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

                var image = new Controls.CustomImage
                {
                    Margin = new Thickness(0, 0, 0, 24),
                    Aspect = Aspect.AspectFill,
                    DownsampleWidth = 200,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                image.DoubleTapped += OnDoubleTapped;
                image.SetBinding(CachedImage.SourceProperty, "Source");
                // The explicit source resolves this path against the carousel rather than the
                // item, so every image's tag holds the same Images collection and follows the
                // carousel's BindingContext when it changes.
                image.SetBinding(Controls.CustomImage.TagProperty, new Binding("BindingContext.Images", source: carousel));
                layout.Children.Add(image);

                return layout;
            });
        }

        DataTemplate CreateDocumentItemTemplate()
        {
            return new DataTemplate(() =>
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
                // If the key is found nowhere, the converter is null and Type reaches Source
                // unconverted. A resource under this key that is not an IValueConverter makes the
                // cast throw.
                icon.SetBinding(Image.SourceProperty, new Binding("Type", converter: (IValueConverter)FindResourceOrNull("DocTypeToImageConverter")));
                layout.Children.Add(icon);

                var title = new Label
                {
                    FontSize = 16,
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center
                };
                title.SetBinding(Label.TextProperty, "Title");
                layout.Children.Add(title);

                // This is wrapped in a ViewCell, so the template yields a cell. The image template
                // returns a bare layout.
                return new ViewCell { View = layout };
            });
        }

        DataTemplate CreatePlainGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    BackgroundColor = Color.Gray,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                var header = new Label
                {
                    Margin = new Thickness(10, 20),
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Center
                };
                header.SetBinding(Label.TextProperty, "Header");
                grid.Children.Add(header);

                return new ViewCell { View = grid };
            });
        }

        object FindResourceOrNull(string key)
        {
            object value;
            // Checking the page first lets a page-level entry override an application entry with
            // the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            // Null when neither dictionary holds the key, so callers must accept a missing
            // resource.
            return null;
        }
    }
}
