/*
 * Builds in code the row layout for a Xamarin.Forms list of treatment items: a Grid with a bold
 * code label in a 30-unit column beside an operation label, wrapped in a ViewCell.
 */
#pragma warning disable CS0108
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Views
{
    public partial class WasteTreatmentView : BaseWasteTreatmentView
	{
		
		private void __InitComponentRuntime ()
		{
// Loads the XAML linked to the WasteTreatmentView type onto this instance.
Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(waste.chemicals.inspection.app.Views.WasteTreatmentView));

		}

		private sealed class TreatmentItemTemplate
		{
			internal object LoadDataTemplate ()
			{
				var grid = new Grid ();
				// The second column keeps the default star width, so it takes all width left after
				// the fixed 30.
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (30) });
				grid.ColumnDefinitions.Add (new ColumnDefinition ());

				// Android and iOS get padding 5 and UWP gets 10; any other platform keeps the
				// Grid's default padding.
				switch (Device.RuntimePlatform) {
				case Device.Android:
					grid.Padding = new Thickness (5);
					break;
				case Device.iOS:
					grid.Padding = new Thickness (5);
					break;
				case Device.UWP:
					grid.Padding = new Thickness (10);
					break;
				}

				var codeLabel = new Label {
					FontAttributes = FontAttributes.Bold,
					FontSize = 14,
					HorizontalOptions = LayoutOptions.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Start,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetColumn (codeLabel, 0);
				// Binds to the Code property of the item set as the cell's BindingContext.
				codeLabel.SetBinding (Label.TextProperty, "Code");
				grid.Children.Add (codeLabel);

				var operationLabel = new Label {
					FontSize = 14,
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Start,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetColumn (operationLabel, 1);
				operationLabel.SetBinding (Label.TextProperty, "TreatmentOperation");
				grid.Children.Add (operationLabel);

				// Wrapping the grid in a ViewCell lets it serve as a list cell.
				return new ViewCell { View = grid };
			}
		}
	}
}
