/*
 * Data-flow screen for POPs. It reads its accent colour from the application resources and
 * supplies the POPs XML content through GetResource.
 */
namespace waste.chemicals.inspection.app.ViewModels
{
    public class PopsFlowViewModel : BaseDataFlowViewModel
    {
        public PopsFlowViewModel()
        {
            AccentColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PopsAccentColor"];
        }

        protected override string GetResource() => "waste.chemicals.inspection.app.Data.Content.Pops.xml";
    }
}
