/*
 * Holds the single HS code item shown by a detail view, stored through SetField.
 */
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class HsCodeEyeViewModel : BaseEyeViewModel
    {
        private HsCodeItem _itemData;

        public HsCodeItem ItemData
        {
            get => _itemData;
            set => SetField(ref _itemData, value);
        }
    }
}
