/*
 * Holds one waste list for a detail page. Setting ItemData to a different list rebuilds Items as a
 * one-element list of it. The change is raised by hand because Items has no notifying setter of
 * its own.
 */
using System.Collections.Generic;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class WasteListHeaderLookViewModel : BaseViewModel
    {
        private WasteList _itemData;

        public WasteList ItemData
        {
            get => _itemData;
            set
            {
                // The page lists the text of the list, as its accordion does.
                if (SetField(ref _itemData, value))
                {
                    Items = new List<WasteList> { value };
                    OnPropertyChanged(nameof(Items));
                }
            }
        }

        public IList<WasteList> Items { get; private set; }
    }
}
