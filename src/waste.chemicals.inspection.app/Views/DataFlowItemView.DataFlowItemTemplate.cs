/*
 * Builds in code the list-cell template for this page. Each cell stacks a grid, holding an HTML
 * label and an image carousel, above a button for the item's form flow. Every binding resolves
 * against the cell's bound item, using its HasImages, Body, Images, HasFormFlow and FormFlow.Title
 * paths. Colours and the converter come from FindStaticResourceOrNull.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views {
    public partial class DataFlowItemView : ContentPage {
        private DataTemplate CreateDataFlowItemTemplate () {
            // The factory runs for each cell created, so every cell gets its own controls, while
            // OnDoubleTapped and OnFlowClicked are page handlers shared by all cells.
            return new DataTemplate(() => {
                var label = new Controls.HtmlLabel {
                    Margin = new Thickness(5),
                    FontSize = 14,
                    TextColor = Xamarin.Forms.Color.Black,
                };
                // The label's visibility is HasImages passed through the resource looked up as
                // InverseBoolConverter, whereas the carousel binds HasImages directly.
                label.SetBinding(Label.IsVisibleProperty, new Binding ("HasImages", converter: (IValueConverter)FindStaticResourceOrNull("InverseBoolConverter")));
                label.SetBinding(Label.TextProperty, new Binding ("Body"));

                var carousel = new CarouselView.FormsPlugin.Abstractions.CarouselViewControl {
                    Position = 0,
                    ShowArrows = true,
                    ShowIndicators = true,
                    IndicatorsTintColor = Xamarin.Forms.Color.Black,
                    CurrentPageIndicatorTintColor = (Color)FindStaticResourceOrNull("DefaultCurrentPageIndicatorTintColor"),
                    HeightRequest = 200,
                    WidthRequest = 200,
                    HorizontalOptions = Xamarin.Forms.LayoutOptions.Center,
                    ItemTemplate = new DataTemplate(() => {
                        // Each element of the carousel's Images source becomes one Image bound to
                        // that element's Source property.
                        Image img = new Image {
                            MinimumHeightRequest = 200,
                            MinimumWidthRequest = 200
                        };
                        img.SetBinding(Image.SourceProperty, "Source");

                        StackLayout layout = new StackLayout{
                            Children = { img }
                        };

                        // The recognizer needs two taps and sits on the image, not the wrapping
                        // layout.
                        var recognizer = new TapGestureRecognizer();
                        recognizer.Tapped += OnDoubleTapped;
                        recognizer.NumberOfTapsRequired = 2;
                        img.GestureRecognizers.Add(recognizer);
                        return layout;
                    })
                };
                carousel.SetBinding (CarouselView.FormsPlugin.Abstractions.CarouselViewControl.IsVisibleProperty, new Binding ("HasImages"));
                carousel.SetBinding (CarouselView.FormsPlugin.Abstractions.CarouselViewControl.ItemsSourceProperty, new Binding ("Images"));

                var button = new Button{
                    BackgroundColor = (Color)FindStaticResourceOrNull("FormFlowAccentColor"),
                };
                button.Clicked += OnFlowClicked;
                // IsVisibleProperty here is the inherited VisualElement property, which a Button
                // also has, so the binding applies to the button.
                button.SetBinding(IsVisibleProperty, new Binding ("HasFormFlow"));
                button.SetBinding(Button.TextProperty, new Binding ("FormFlow.Title"));

                var cell = new ViewCell {
                    View = new StackLayout {
                        Children = {
                            new Grid {
                                // Neither child sets a row or column, so both fall in the grid's
                                // first cell and overlap.
                                Children = {
                                    label,
                                    carousel,
                                }
                            },
                            button,
                        }
                    }
                };

                // Each cell gets its own name scope, so the name CarouselControl registered in
                // every cell does not clash with other cells.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                ((INameScope)nameScope).RegisterName("CarouselControl", carousel);
                // An existing StyleId is kept; the name is only a default.
                if (carousel.StyleId == null) {
                    carousel.StyleId = "CarouselControl";
                }

                return cell;
            });
        }

        /// <summary>
        /// Page resources are searched before application resources; null comes back when neither
        /// dictionary exists or neither holds the key.
        /// </summary>
        private object FindStaticResourceOrNull (string key) {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value)) {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value)) {
                return value;
            }
            return null;
        }
    }
}
