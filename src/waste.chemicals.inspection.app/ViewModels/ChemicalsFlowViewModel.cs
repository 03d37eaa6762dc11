/*
 * Points the shared data-flow loader at the chemicals content resource and takes its accent color
 * from the application resource dictionary.
 */
namespace waste.chemicals.inspection.app.ViewModels
{
    public class ChemicalsFlowViewModel : BaseDataFlowViewModel
    {
        public ChemicalsFlowViewModel()
        {
            AccentColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ChemicalsAccentColor"];
        }

        protected override string GetResource() => "waste.chemicals.inspection.app.Data.Content.Chemicals.xml";
    }
}
