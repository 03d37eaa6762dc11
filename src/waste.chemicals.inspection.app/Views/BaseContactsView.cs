/*
 * Names a page type for ContactsViewModel on GenericContentPage, adding no members of its own.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseContactsView : GenericContentPage<ContactsViewModel>
    {
        /// <summary>
        /// Empty body, so only the base class's parameterless constructor does any setup.
        /// </summary>
        public BaseContactsView()
        {
        }
    }
}
