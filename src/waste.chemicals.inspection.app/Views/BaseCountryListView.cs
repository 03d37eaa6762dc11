/*
 * Defines a page typed to CountryListViewModel that adds nothing beyond its generic base.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;
namespace waste.chemicals.inspection.app.Views
{
	public class BaseCountryListView : GenericContentPage<CountryListViewModel>
	{
		public BaseCountryListView()
		{
		}
	}
}
