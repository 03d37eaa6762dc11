/*
 * Provides the tabbed page type, bound to CountryViewModel, that the country view derives from.
 */
namespace waste.chemicals.inspection.app.Views
{
    using Controls;
    using ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public class BaseCountryView : GenericTabbedPage<CountryViewModel>
    {
        public BaseCountryView()
        {
        }
    }
}
