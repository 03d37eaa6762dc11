/*
 * Closes GenericContentPage over HsCodesListViewModel as a plain non-generic class with an empty
 * constructor, giving other pages a non-generic base to derive from.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseHsCodesListView : GenericContentPage<HsCodesListViewModel>
    {
        #region Constructors

        /// <summary>
        /// base constructor.
        /// </summary>
        public BaseHsCodesListView()
        { }
        #endregion
    }
}
