/*
 * Holds the one waste stream library entry shown on a detail page, and notifies bindings when Data
 * is replaced.
 */
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class WasteStreamLibraryEyeViewModel : BaseEyeViewModel
    {
        private WasteStreamItem _data;

        public WasteStreamItem Data
        {
            get => _data;
            set => SetField(ref _data, value);
        }
    }
}
