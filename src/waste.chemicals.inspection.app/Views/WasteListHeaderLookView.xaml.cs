/*
 * Code-behind for a modally shown page whose handlers close it or scroll back to the top.
 */
using System;
using waste.chemicals.inspection.app.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WasteListHeaderLookView : BaseWasteListHeaderLookView
	{
		public WasteListHeaderLookView()
		{
			InitializeComponent();
		}

		private void CloseOnClicked(object sender, EventArgs e)
		{
			// Pops the modal navigation stack.
			Navigation.PopModalAsync();
		}

		private void OnUpTopClicked(object sender, EventArgs e)
		{
			// Animates MainScroll back to its origin.
			MainScroll.ScrollToAsync(0, 0, true);
		}
	}
}
