/*
 * Declares a content page typed to the eye view model.
 */
using Xamarin.Forms;

using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseEyeView : GenericContentPage<EyeViewModel>
    {
    }
}
