/*
 * Binds GenericContentPage to WasteListLookViewModel, giving a non-generic page type to derive
 * from.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
	public class BaseWasteListLookView : GenericContentPage<WasteListLookViewModel>
	{
		public BaseWasteListLookView()
		{
		}
	}
}
