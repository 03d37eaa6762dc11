/*
 * Declares a page deriving from GenericContentPage, typed with CharacteristicEyeViewModel, adding
 * no behaviour of its own.
 */
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseCharacteristicEyeView : Controls.GenericContentPage<CharacteristicEyeViewModel>
    {
        public BaseCharacteristicEyeView()
        {
            
        }
    }
}
