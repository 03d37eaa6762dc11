/*
 * Code-behind for the chemicals flow page, whose XAML is compiled at build time and loaded by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChemicalsFlowView : BaseChemicalsFlowView
    {
        public ChemicalsFlowView()
        {
            InitializeComponent();
        }
    }
}
