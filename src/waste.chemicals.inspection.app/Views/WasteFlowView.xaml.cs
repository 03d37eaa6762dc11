/*
 * Code-behind whose only work is building this compiled XAML view from its markup.
 */
using waste.chemicals.inspection.app.Resources;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WasteFlowView : BaseWasteFlowView
	{
		public WasteFlowView()
		{
			InitializeComponent();
		}
	}
}
