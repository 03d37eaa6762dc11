/*
 * Adds a single CharacteristicItem to the font-size-aware base so that a detail view can bind to
 * one entry.
 */
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class CharacteristicEyeViewModel : BaseEyeViewModel
    {
        private CharacteristicItem _itemData;

        public CharacteristicItem ItemData
        {
            get => _itemData;
            set => SetField(ref _itemData, value);
        }
    }
}
