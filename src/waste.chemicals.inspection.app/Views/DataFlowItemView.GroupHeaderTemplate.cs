/*
 * Builds the header cell for each group of a grouped list: a rounded border holding a grid with
 * the group's bound title on the left and a dropdown image on the right. The image reflects the
 * group's IsExpanded value, and its size, margin, source and the border colours come from
 * FindResource.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    public partial class DataFlowItemView : ContentPage
    {
        private DataTemplate CreateGroupHeaderTemplate()
        {
            // The factory runs once per header cell, so every group gets its own label, image and
            // border.
            return new DataTemplate(() =>
            {
                var header = new Label
                {
                    Margin = new Thickness(10, 0),
                    FontSize = 20,
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Resolved against the cell's binding context, which is the group object.
                header.SetBinding(Label.TextProperty, "Header");

                var dropdown = new DropdownImage
                {
                    Margin = (Thickness)FindResource("DropdownImageMargin"),
                    Aspect = Aspect.AspectFit,
                    HeightRequest = (double)FindResource("DropdownImageSize"),
                    Source = (ImageSource)FindResource("DropdownImageSource"),
                    WidthRequest = (double)FindResource("DropdownImageSize")
                };
                Grid.SetColumn(dropdown, 1);
                dropdown.SetBinding(DropdownImage.IsExpandedProperty, "IsExpanded");

                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The label column takes all width left after the fixed 40-unit column for the
                // dropdown.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                grid.Children.Add(header);
                grid.Children.Add(dropdown);

                var border = new RoundedBorder
                {
                    Padding = new Thickness(10),
                    CornerRadius = 5f,
                    InnerColor = (Color)FindResource("DefaultInnerColor"),
                    OutlineColor = (Color)FindResource("DefaultBorderColor"),
                    Content = grid
                };

                return new ViewCell { View = border };
            });
        }

        /// <summary>
        /// Page resources take precedence; if the key is in neither dictionary, the application
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }
    }
}
