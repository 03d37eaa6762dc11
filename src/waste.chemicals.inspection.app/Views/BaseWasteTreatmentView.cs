/*
 * Closes the generic page base over WasteTreatmentViewModel and adds no members of its own.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseWasteTreatmentView : GenericTabbedPage<WasteTreatmentViewModel>
    {
        /// <summary>
        /// Runs no setup beyond the base constructor.
        /// </summary>
        public BaseWasteTreatmentView()
        {

        }
    }
}
