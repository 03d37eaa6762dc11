/*
 * Builds, for each flow item, a list cell that stacks a grid above a button. The grid holds an
 * HTML label showing Body and an image carousel over Images, and the visibility of both follows
 * HasImages. The button shows FormFlow.Title when HasFormFlow is set and calls the page's
 * OnFlowClicked. Resources are looked up through the parentValues chain of enclosing objects and
 * then in the application. The carousel's item template gets a longer chain so each image can
 * reach its carousel.
 */
using System;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views
{
public partial class DataFlowItemView : global::Xamarin.Forms.ContentPage {
    
    private sealed partial class ItemTemplates {
        
        internal sealed partial class ItemTemplateScope {
            
            internal sealed partial class FlowItemCellTemplate : TemplateLoader {
                /// <summary>
                /// parentValues and root are read here and in FindResource, so both must be
                /// assigned before this runs; a null root fails at the Clicked hookup.
                /// </summary>
                internal object LoadDataTemplate() {
                    global::Xamarin.Forms.Binding labelVisibleBinding = new global::Xamarin.Forms.Binding();
                    global::Xamarin.Forms.Binding bodyBinding = new global::Xamarin.Forms.Binding();
                    global::waste.chemicals.inspection.app.Controls.HtmlLabel label = new global::waste.chemicals.inspection.app.Controls.HtmlLabel();
                    global::Xamarin.Forms.Binding carouselVisibleBinding = new global::Xamarin.Forms.Binding();
                    global::Xamarin.Forms.Binding imagesBinding = new global::Xamarin.Forms.Binding();
                    global::CarouselView.FormsPlugin.Abstractions.CarouselViewControl carouselControl = new global::CarouselView.FormsPlugin.Abstractions.CarouselViewControl();
                    global::Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
                    global::Xamarin.Forms.Binding buttonVisibleBinding = new global::Xamarin.Forms.Binding();
                    global::Xamarin.Forms.Binding formFlowTitleBinding = new global::Xamarin.Forms.Binding();
                    global::Xamarin.Forms.Button button = new global::Xamarin.Forms.Button();
                    global::Xamarin.Forms.StackLayout stackLayout = new global::Xamarin.Forms.StackLayout();
                    global::Xamarin.Forms.ViewCell viewCell = new global::Xamarin.Forms.ViewCell();
                    global::Xamarin.Forms.Internals.NameScope nameScope = new global::Xamarin.Forms.Internals.NameScope();
                    // Each cell gets its own name scope, so the CarouselControl name registered
                    // next is unique to each cell and does not clash across rows.
                    global::Xamarin.Forms.Internals.NameScope.SetNameScope(viewCell, nameScope);
                    ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("CarouselControl", carouselControl);
                    // StyleId takes the registered name only when nothing has set it first.
                    if (carouselControl.StyleId == null) {
                        carouselControl.StyleId = "CarouselControl";
                    }
                    label.Margin = new global::Xamarin.Forms.Thickness(5);
                    label.FontSize = 14;
                    // The label and carousel share the grid's only cell. The label's visibility
                    // passes HasImages through the InverseBoolConverter resource, while the
                    // carousel binds HasImages directly.
                    labelVisibleBinding.Converter = ((global::Xamarin.Forms.IValueConverter)(FindResource("InverseBoolConverter")));
                    labelVisibleBinding.Path = "HasImages";
                    label.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, labelVisibleBinding);
                    bodyBinding.Path = "Body";
                    label.SetBinding(global::Xamarin.Forms.Label.TextProperty, bodyBinding);
                    label.TextColor = global::Xamarin.Forms.Color.Black;
                    grid.Children.Add(label);
                    carouselControl.CurrentPageIndicatorTintColor = ((global::Xamarin.Forms.Color)(FindResource("DefaultCurrentPageIndicatorTintColor")));
                    carouselControl.HeightRequest = 200;
                    carouselControl.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    carouselControl.IndicatorsTintColor = global::Xamarin.Forms.Color.Black;
                    carouselVisibleBinding.Path = "HasImages";
                    carouselControl.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, carouselVisibleBinding);
                    imagesBinding.Path = "Images";
                    carouselControl.SetBinding(global::CarouselView.FormsPlugin.Abstractions.CarouselViewControl.ItemsSourceProperty, imagesBinding);
                    carouselControl.Position = 0;
                    carouselControl.ShowArrows = true;
                    carouselControl.ShowIndicators = true;
                    carouselControl.WidthRequest = 200;
                    ImageTemplate imageTemplate = new ImageTemplate();
                    global::Xamarin.Forms.DataTemplate dataTemplate = new global::Xamarin.Forms.DataTemplate(imageTemplate.LoadDataTemplate);
                    // Builds the image template's parent chain: five new entries at the front,
                    // innermost first, then the existing chain. With three existing entries the
                    // array has 8 slots, and the old entries sit at indexes 5 to 7.
                    object[] imageParents = new object[parentValues.Length + 5];
                    global::System.Array.Copy(parentValues, 0, imageParents, 5, parentValues.Length);
                    imageParents[0] = dataTemplate;
                    // Index 1 must stay the carousel, since ImageTemplate passes parentValues[1]
                    // to CreateImageTemplate.
                    imageParents[1] = carouselControl;
                    imageParents[2] = grid;
                    imageParents[3] = stackLayout;
                    imageParents[4] = viewCell;
                    imageTemplate.parentValues = imageParents;
                    imageTemplate.root = root;
                    // The factory reads parentValues and root only when an image item is created,
                    // so they only need to be set before the carousel builds its items.
                    carouselControl.ItemTemplate = dataTemplate;
                    grid.Children.Add(carouselControl);
                    stackLayout.Children.Add(grid);
                    button.Margin = new global::Xamarin.Forms.Thickness(5);
                    button.BackgroundColor = ((global::Xamarin.Forms.Color)(FindResource("FormFlowAccentColor")));
                    button.Clicked += root.OnFlowClicked;
                    buttonVisibleBinding.Path = "HasFormFlow";
                    button.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, buttonVisibleBinding);
                    formFlowTitleBinding.Path = "FormFlow.Title";
                    button.SetBinding(global::Xamarin.Forms.Button.TextProperty, formFlowTitleBinding);
                    stackLayout.Children.Add(button);
                    viewCell.View = stackLayout;
                    return viewCell;
                }
                
                /// <summary>
                /// Walks the chain in order and returns the first VisualElement resource with this
                /// key, so nearer elements win over outer ones. Entries that are not
                /// VisualElements, such as the DataTemplate, are skipped.
                /// </summary>
                private object FindResource(string key) {
                    foreach (object parent in parentValues) {
                        global::Xamarin.Forms.VisualElement element = parent as global::Xamarin.Forms.VisualElement;
                        object value;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value)) {
                            return value;
                        }
                    }
                    // Application.Current must be set here, and the indexer throws
                    // KeyNotFoundException when no level has the key.
                    return global::Xamarin.Forms.Application.Current.Resources[key];
                }
                
                internal sealed partial class ImageTemplate {
                    internal object[] parentValues;
                    internal DataFlowItemView root;
                    /// <summary>
                    /// Passes the carousel from index 1 of the chain, so the image's Tag can bind
                    /// to the row's whole Images list.
                    /// </summary>
                    internal object LoadDataTemplate() => root.CreateImageTemplate(parentValues[1]);
                }
            }
        }
    }
}
}
