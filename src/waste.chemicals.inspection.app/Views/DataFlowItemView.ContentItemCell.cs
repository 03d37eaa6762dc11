/*
 * Builds in code the list cell for a content item: an HTML body label and an image carousel that
 * share one grid cell, followed by a button for the item's form flow. Colors and the converter
 * come from FindStaticResource, which checks the page's resources before the application's. Each
 * cell gets its own name scope in which the carousel is registered as "CarouselControl".
 */
using CarouselView.FormsPlugin.Abstractions;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

using waste.chemicals.inspection.app;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
	public partial class DataFlowItemView : ContentPage
	{
		#region Content (list) layout

		private object CreateContentItemCell()
		{
			var bodyLabel = new HtmlLabel
			{
				Margin = new Thickness(5),
				FontSize = 14,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				TextColor = Color.Black
			};
			// Inverting HasImages hides the body whenever the carousel shows, so only one of the
			// two views in the grid is visible.
			bodyLabel.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("HasImages", converter: (IValueConverter)FindStaticResource("InverseBoolConverter")));
			bodyLabel.SetBinding(Label.TextProperty, "Body");

			var imageCarousel = new CarouselViewControl
			{
				StyleId = "CarouselControl",
				CurrentPageIndicatorTintColor = (Color)FindStaticResource("DefaultCurrentPageIndicatorTintColor"),
				HeightRequest = 200,
				HorizontalOptions = LayoutOptions.Center,
				IndicatorsTintColor = (Color)FindStaticResource("DefaultIndicatorsTintColor")
			};
			imageCarousel.SetBinding(VisualElement.IsVisibleProperty, "HasImages");
			imageCarousel.SetBinding(CarouselViewControl.ItemsSourceProperty, "Images");
			imageCarousel.Position = 0;
			imageCarousel.ShowArrows = true;
			imageCarousel.ShowIndicators = true;
			imageCarousel.WidthRequest = 200;
			// Each image template is built with a reference to this cell's own carousel.
			imageCarousel.ItemTemplate = new DataTemplate(() => CreateImageTemplate(imageCarousel));

			var contentGrid = new Grid();
			contentGrid.Children.Add(bodyLabel);
			contentGrid.Children.Add(imageCarousel);

			var flowButton = new Button
			{
				BackgroundColor = (Color)FindStaticResource("FormFlowAccentColor")
			};
			flowButton.Clicked += OnFlowClicked;
			flowButton.SetBinding(VisualElement.IsVisibleProperty, "HasFormFlow");
			// The text binds through the nested path FormFlow.Title, and the button shows only
			// when HasFormFlow is true.
			flowButton.SetBinding(Button.TextProperty, "FormFlow.Title");

			var itemLayout = new StackLayout();
			itemLayout.Children.Add(contentGrid);
			itemLayout.Children.Add(flowButton);

			var cell = new ViewCell
			{
				View = itemLayout
			};

			// A new scope for every cell makes "CarouselControl" find this cell's carousel rather
			// than one in another cell.
			var nameScope = new NameScope();
			NameScope.SetNameScope(cell, nameScope);
			((INameScope)nameScope).RegisterName("CarouselControl", imageCarousel);

			return cell;
		}

		private object FindStaticResource(string key)
		{
			object value;
			// Page resources win over application resources; a key found in neither makes the
			// application dictionary's indexer throw.
			if (Resources != null && Resources.TryGetValue(key, out value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}

		#endregion
	}
}
