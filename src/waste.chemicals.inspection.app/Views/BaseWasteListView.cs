using Xamarin.Forms;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Enums;
using System.Runtime.CompilerServices;

namespace waste.chemicals.inspection.app.Views
{
    /// <summary>
    /// Fixes the detail page's view model type to WasteListViewModel, so WasteListsView can set
    /// its ViewModel.Data before pushing it.
    /// </summary>
    public class BaseWasteListView : GenericContentPage<WasteListViewModel>
    {
        public BaseWasteListView()
        {
        }
    }
}
