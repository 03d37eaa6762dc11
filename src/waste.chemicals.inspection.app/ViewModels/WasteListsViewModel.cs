/*
 * Reads the index of waste lists from an embedded XML resource on a background task and publishes
 * it through Items on the main thread.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class WasteListsViewModel : BaseViewModel
    {
        private IList<WasteList> _items;

        public void Load()
        {
            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                var lists = AppService.GetResourceData<List<WasteList>>(
                    "waste.chemicals.inspection.app.Data.Waste.waste_lists.xml");

                // Items and IsBusy are set in one queued call, so the busy indicator clears in the
                // same pass in which the lists appear.
                OnUiThread(() =>
                {
                    Items = lists;
                    IsBusy = false;
                });

                IsInitialized = true;
            });
        }

        public IList<WasteList> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }
    }
}
