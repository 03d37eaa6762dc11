/*
 * Builds the view for one list cell: a rounded border around a two-column grid, with the item's
 * name on the left and a dropdown image on the right. Sizes, margins, colours and the image source
 * are looked up in application resources, so each key must exist and hold the cast type, or the
 * lookup or cast throws. The label and image bind to the item's Name and IsExpanded.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views
{
    public partial class WasteTreatmentView : BaseWasteTreatmentView
    {
        private sealed class WasteTreatmentCellTemplate
        {
            /// <summary>
            /// Each call builds new controls, so cells never share view instances. The object
            /// return type fits the loader delegate that DataTemplate takes.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var nameLabel = new Label()
                {
                    Margin = new Thickness(10, 0),
                    FontSize = 20,
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The label has no column set, so it sits in column 0, the star column that fills
                // the width left after the 40-unit image column.
                nameLabel.SetBinding(Label.TextProperty, "Name");

                var dropdownImage = new DropdownImage()
                {
                    Margin = (Thickness)Application.Current.Resources["DropdownImageMargin"],
                    Aspect = Aspect.AspectFit,
                    HeightRequest = (double)Application.Current.Resources["DropdownImageSize"],
                    Source = (ImageSource)Application.Current.Resources["DropdownImageSource"],
                    WidthRequest = (double)Application.Current.Resources["DropdownImageSize"]
                };
                Grid.SetColumn(dropdownImage, 1);
                // The image reflects the item's IsExpanded value, and nothing in this cell sets
                // that value.
                dropdownImage.SetBinding(DropdownImage.IsExpandedProperty, "IsExpanded");

                return new ViewCell()
                {
                    View = new RoundedBorder()
                    {
                        Padding = (Thickness)Application.Current.Resources["DefaultRoundedBorderPadding"],
                        CornerRadius = 5,
                        InnerColor = (Color)Application.Current.Resources["DefaultInnerColor"],
                        OutlineColor = (Color)Application.Current.Resources["DefaultBorderColor"],
                        Content = new Grid()
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            ColumnDefinitions =
                            {
                                new ColumnDefinition() { Width = GridLength.Star },
                                new ColumnDefinition() { Width = new GridLength(40) }
                            },
                            Children =
                            {
                                nameLabel,
                                dropdownImage
                            }
                        }
                    }
                };
            }
        }
    }
}
