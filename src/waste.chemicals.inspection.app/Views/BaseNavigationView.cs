/*
 * Gives navigation pages a shared content page base typed to NavigationViewModel.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseNavigationView : GenericContentPage<NavigationViewModel>
    {
    }
}
