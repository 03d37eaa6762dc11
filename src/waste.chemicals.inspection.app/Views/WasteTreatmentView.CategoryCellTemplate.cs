/*
 * Builds a list cell in code: a rounded border holding a two-column grid, with a label bound to
 * Name and a dropdown image bound to IsExpanded, both styled from named resources.
 * FindStaticResource resolves each resource key first from the elements in parentValues and then
 * from the application, throwing if none has it, so parentValues should be set before
 * LoadDataTemplate runs.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views {

    public partial class WasteTreatmentView : BaseWasteTreatmentView {

        private sealed partial class CategoryCellTemplate {
            /// <summary>
            /// Searched in array order and the first VisualElement holding the key wins; entries
            /// that are not VisualElements are skipped, and null means only application resources
            /// are checked.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call builds a new cell tree, and the bindings resolve against whatever
            /// BindingContext the cell later gets; any missing resource key throws
            /// KeyNotFoundException out of this method.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var viewCell = new ViewCell();

                var roundedBorder = new RoundedBorder();
                roundedBorder.Padding = (Thickness)FindStaticResource("DefaultRoundedBorderPadding");
                roundedBorder.SetValue(Frame.CornerRadiusProperty, 5F);
                roundedBorder.InnerColor = (Color)FindStaticResource("DefaultInnerColor");
                roundedBorder.OutlineColor = (Color)FindStaticResource("DefaultBorderColor");

                var grid = new Grid();
                grid.HorizontalOptions = LayoutOptions.FillAndExpand;
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The star column takes the width left after the fixed 40, so a 300-wide cell
                // leaves 260 for the label in column 0.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });

                var nameLabel = new Label();
                nameLabel.Margin = new Thickness(10, 0);
                nameLabel.FontSize = 20;
                nameLabel.SetBinding(Label.TextProperty, "Name");
                nameLabel.TextColor = Color.Black;
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                grid.Children.Add(nameLabel);

                var dropdownImage = new DropdownImage();
                Grid.SetColumn(dropdownImage, 1);
                dropdownImage.Margin = (Thickness)FindStaticResource("DropdownImageMargin");
                dropdownImage.Aspect = Aspect.AspectFit;
                // The cast needs the resource stored as a double; a value of another type throws
                // InvalidCastException.
                dropdownImage.HeightRequest = (double)FindStaticResource("DropdownImageSize");
                dropdownImage.SetBinding(DropdownImage.IsExpandedProperty, "IsExpanded");
                dropdownImage.Source = (ImageSource)FindStaticResource("DropdownImageSource");
                dropdownImage.WidthRequest = (double)FindStaticResource("DropdownImageSize");
                grid.Children.Add(dropdownImage);

                roundedBorder.Content = grid;
                viewCell.View = roundedBorder;
                return viewCell;
            }

            private object FindStaticResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element
                            && element.Resources != null
                            && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }

                // Reached only when no parent supplied the key, or when parentValues is null.
                var application = Application.Current;
                if (application != null
                    && application.Resources != null
                    && application.Resources.TryGetValue(key, out var applicationValue))
                {
                    return applicationValue;
                }

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
