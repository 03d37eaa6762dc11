/*
 * Data-flow screen for safety. It reads its accent colour from the application resources and
 * supplies the Safety XML content through GetResource.
 */
namespace waste.chemicals.inspection.app.ViewModels
{
    public class SafetyFlowViewModel : BaseDataFlowViewModel
    {
        public SafetyFlowViewModel()
        {
            AccentColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["SafetyAccentColor"];
        }

        protected override string GetResource() => "waste.chemicals.inspection.app.Data.Content.Safety.xml";
    }
}
