/*
 * Declares a non-generic base page for PopsListViewModel's flow counterpart, PopsFlowViewModel,
 * and the compiled page that derives from it.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Resources;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
	public class BasePopsFlowView : DataFlowBasePage<PopsFlowViewModel> { }

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopsFlowView : BasePopsFlowView
	{
		public PopsFlowView()
		{
			InitializeComponent();
		}
    }
}
