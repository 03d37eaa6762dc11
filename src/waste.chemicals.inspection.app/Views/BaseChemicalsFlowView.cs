/*
 * Fixes DataFlowBasePage to ChemicalsFlowViewModel in a non-generic class, which ChemicalsFlowView
 * then derives from.
 */
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseChemicalsFlowView:DataFlowBasePage<ChemicalsFlowViewModel>
    {
        public BaseChemicalsFlowView()
        {
        }
    }
}
