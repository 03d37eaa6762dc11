/*
 * Fixes GenericContentPage to ChemicalsListViewModel in a non-generic class; its constructor only
 * chains to the base constructor.
 */
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseChemicalsListView : GenericContentPage<ChemicalsListViewModel>
    {
        public BaseChemicalsListView() : base()
        {
        }
    }
}
