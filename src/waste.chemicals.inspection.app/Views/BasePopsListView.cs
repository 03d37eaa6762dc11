/*
 * Declares a non-generic page base that binds GenericContentPage to PopsListViewModel.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
	public class BasePopsListView : GenericContentPage<PopsListViewModel> { }
}
