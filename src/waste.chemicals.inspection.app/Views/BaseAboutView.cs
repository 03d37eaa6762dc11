/*
 * Fixes the generic content page's type argument to AboutViewModel as a plain, non-generic page
 * class.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseAboutView : GenericContentPage<AboutViewModel>
    {
        public BaseAboutView()
        {
        }
    }
}
