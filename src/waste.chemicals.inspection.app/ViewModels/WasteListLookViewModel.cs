/*
 * Holds the single waste list entry that a detail page binds to, and raises PropertyChanged when
 * ItemData is replaced.
 */
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class WasteListLookViewModel : BaseViewModel
    {
        private WasteListItem _itemData;

        public WasteListItem ItemData
        {
            get => _itemData;
            set => SetField(ref _itemData, value);
        }
    }
}
