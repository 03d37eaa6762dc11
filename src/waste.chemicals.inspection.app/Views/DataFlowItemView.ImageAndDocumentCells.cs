/*
 * Builds, in code, the views for two kinds of row on this page: an image slide bound to an item's
 * Description and Source, and a list cell showing a document's type icon and title. Each root gets
 * a new NameScope, so every created copy keeps its own names. The document cell gets its icon
 * converter through FindConverter, which checks the page's resources before the application's.
 */
namespace waste.chemicals.inspection.app.Views {
    using System;
    using FFImageLoading.Forms;
    using waste.chemicals.inspection.app.Controls;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;

    public partial class DataFlowItemView : ContentPage {

        /// <summary>
        /// The carousel passed in serves only as the source of the Tag binding; everything else
        /// binds to the item set as the layout's context.
        /// </summary>
        private object CreateImageTemplate(object carousel) {
            StackLayout layout = new StackLayout();
            NameScope.SetNameScope(layout, new NameScope());

            Label description = new Label();
            description.FontAttributes = FontAttributes.Italic;
            description.FontSize = 14d;
            description.HorizontalTextAlignment = TextAlignment.Center;
            description.SetBinding(Label.TextProperty, "Description");
            description.TextColor = Color.Black;
            description.VerticalOptions = LayoutOptions.Center;
            layout.Children.Add(description);

            CustomImage image = new CustomImage();
            image.Margin = new Thickness(0d, 0d, 0d, 24d);
            image.Aspect = Aspect.AspectFill;
            // Every image made from this template routes double taps to the same page handler.
            image.DoubleTapped += OnDoubleTapped;
            // FFImageLoading decodes the picture at a width of 200 units, not at full size.
            image.DownsampleWidth = 200d;
            image.HorizontalOptions = LayoutOptions.FillAndExpand;
            image.SetBinding(CachedImage.SourceProperty, "Source");
            // The binding source is the row's carousel, so the Tag reaches the whole image list
            // rather than the single item.
            image.SetBinding(CustomImage.TagProperty, new Binding("BindingContext.Images", source: carousel));
            image.VerticalOptions = LayoutOptions.FillAndExpand;
            layout.Children.Add(image);

            return layout;
        }

        private object CreateDocumentCell() {
            ViewCell cell = new ViewCell();
            NameScope.SetNameScope(cell, new NameScope());

            StackLayout layout = new StackLayout();
            layout.Margin = new Thickness(5d);
            layout.Orientation = StackOrientation.Horizontal;

            Image icon = new Image();
            icon.Margin = new Thickness(0d, 0d, 5d, 0d);
            icon.Aspect = Aspect.AspectFit;
            icon.HeightRequest = 24d;
            // If FindConverter returns null, the icon binds to the raw Type value without
            // conversion.
            icon.SetBinding(Image.SourceProperty, new Binding("Type", converter: FindConverter("DocTypeToImageConverter")));
            layout.Children.Add(icon);

            Label title = new Label();
            title.FontSize = 16d;
            title.SetBinding(Label.TextProperty, "Title");
            title.TextColor = Color.Black;
            title.VerticalTextAlignment = TextAlignment.Center;
            layout.Children.Add(title);

            cell.View = layout;
            return cell;
        }

        private IValueConverter FindConverter(string key) {
            object converter;
            // The application's resources are searched only when the page lacks the key and an
            // application exists. If neither holds it, or the entry is not an IValueConverter, the
            // method returns null.
            if (!Resources.TryGetValue(key, out converter) && Application.Current != null) {
                Application.Current.Resources.TryGetValue(key, out converter);
            }
            return converter as IValueConverter;
        }
    }
}
