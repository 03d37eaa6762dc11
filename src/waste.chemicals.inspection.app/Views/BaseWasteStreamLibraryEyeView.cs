/*
 * Fixes the generic content page base to the waste stream library eye view model, adding no
 * behavior.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseWasteStreamLibraryEyeView : GenericContentPage<WasteStreamLibraryEyeViewModel>
    {
        /// <summary>
        /// Does no setup of its own beyond the base constructor.
        /// </summary>
        public BaseWasteStreamLibraryEyeView()
        {
        }
    }
}
