/*
 * Data-flow screen for waste. It reads its accent colour from the application resources and
 * supplies the Waste XML content through GetResource.
 */
namespace waste.chemicals.inspection.app.ViewModels
{
    public class WasteFlowViewModel : BaseDataFlowViewModel
    {
        public WasteFlowViewModel()
        {
            AccentColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["WasteAccentColor"];
        }

        protected override string GetResource() => "waste.chemicals.inspection.app.Data.Content.Waste.xml";
    }
}
