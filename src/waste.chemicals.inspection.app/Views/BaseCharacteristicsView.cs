/*
 * Specializes the generic tabbed page for the characteristics view model and adds no behavior of
 * its own.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseCharacteristicsView : GenericTabbedPage<CharacteristicsViewModel>
    {
        /// <summary>
        /// Only calls the parameterless base constructor.
        /// </summary>
        public BaseCharacteristicsView() : base()
        {
        }
    }
}
