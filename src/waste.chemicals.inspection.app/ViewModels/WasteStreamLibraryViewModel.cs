/*
 * Loads the waste stream library from embedded XML on a background task and exposes it through
 * Items. A guard makes repeated calls read it only once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class WasteStreamLibraryViewModel : BaseViewModel
    {
        private IList<WasteStreamItem> _items;

        /// <summary>
        /// Called on every appearing of the page; reads the library only the first time.
        /// </summary>
        public void Initialize()
        {
            // Returns at once while a load is running or after one has finished, so only the first
            // call reads the resource.
            if (IsBusy || IsInitialized)
            {
                return;
            }

            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                var items = AppService.GetResourceData<List<WasteStreamItem>>(
                    "waste.chemicals.inspection.app.Data.Waste.waste_stream_library.xml");

                // Items and IsBusy change together in one queued call on the main thread.
                OnUiThread(() =>
                {
                    Items = items;
                    IsBusy = false;
                });

                IsInitialized = true;
            });
        }

        public IList<WasteStreamItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }
    }
}
