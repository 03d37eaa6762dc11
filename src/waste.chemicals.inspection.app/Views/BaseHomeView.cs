/*
 * Declares a home page bound to HomeViewModel through the generic content page base, adding no
 * behavior of its own.
 */
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Controls;
namespace waste.chemicals.inspection.app.Views
{
    public class BaseHomeView : GenericContentPage<HomeViewModel>
    {
        public BaseHomeView() : base()
        {

        }
    }
}
