/*
 * Code-behind for a modal page built from compiled XAML, whose buttons close it by popping the
 * modal stack or scroll its content back to the top.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WasteListLookView : BaseWasteListLookView
	{
		public WasteListLookView ()
		{
			// Creates the XAML elements, so MainScroll is null until this runs.
			InitializeComponent ();
        }

        private void CloseOnClicked(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the page is removed.
            this.Navigation.PopModalAsync();
        }

        private void OnUpTopClicked(object sender, EventArgs e)
        {
            MainScroll.ScrollToAsync(0, 0, animated: true);
        }
    }
}
