/*
 * A Xamarin.Forms page typed to FormViewModel through GenericContentPage, adding no members or
 * behavior of its own.
 */
using Xamarin.Forms;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseFormView : GenericContentPage<FormViewModel>
    {
        public BaseFormView() : base()
        {
        }
    }

}
