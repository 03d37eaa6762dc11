/*
 * Code-behind for a XAML-compiled view; its constructor only builds the layout from the markup.
 */
using waste.chemicals.inspection.app.Resources;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SafetyFlowView : BaseSafetyFlowView
	{
		public SafetyFlowView()
		{
			InitializeComponent();
		}
	}
}
