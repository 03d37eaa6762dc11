/*
 * Specializes the generic content page for the waste stream library view model, adding no members
 * of its own.
 */
namespace waste.chemicals.inspection.app.Views
{
    public class BaseWasteStreamLibraryView : Controls.GenericContentPage<ViewModels.WasteStreamLibraryViewModel>
    {
        public BaseWasteStreamLibraryView() 
        {
        
        }
    }
}
