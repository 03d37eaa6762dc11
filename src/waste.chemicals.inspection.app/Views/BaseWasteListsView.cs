/*
 * Gives the list page a base typed to WasteListsViewModel, so WasteListsView gets a typed
 * ViewModel.
 */
using Xamarin.Forms;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseWasteListsView : GenericContentPage<WasteListsViewModel>
	{
		public BaseWasteListsView()
		{
		}
	}
}
