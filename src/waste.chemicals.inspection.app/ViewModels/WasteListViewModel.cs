/*
 * Searches filter OriginalItems, the full set Load read, on a background task and then replace
 * Items on the main thread, with IsBusy raised while they run. Data has to be set before Load,
 * because the resource name is built from Data.File.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Mappings;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    /// <summary>
    /// One waste list: Data is set by the lists page before this page is pushed, and Load reads
    /// the entries of its CSV.
    /// </summary>
    public class WasteListViewModel : BaseViewModel, ISearchable
    {
        private WasteList _data;
        private IList<WasteListItem> _items;
        private bool _isSearchBarVisible;
        private string _query;

        public WasteListViewModel()
        {
            SearchBarCommand = new Command(ShowSearch);
            SearchCommand = new Command(Search);
        }

        public ICommand SearchBarCommand { get; }
        public ICommand SearchCommand { get; }

        private void ShowSearch()
        {
            IsSearchBarVisible = !IsSearchBarVisible;
        }

        private void Search()
        {
            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);
                SearchList(Items, OriginalItems);
                OnUiThread(() => IsBusy = false);
            });
        }

        private void SearchList(ICollection<WasteListItem> searchable, ICollection<WasteListItem> original)
        {
            // Until Load has filled OriginalItems there is nothing to search.
            if (original == null || !original.Any())
            {
                return;
            }

            // An empty query brings back the full list.
            if (string.IsNullOrEmpty(Query))
            {
                // Equal counts are taken to mean the full list is already showing, so nothing is
                // reassigned.
                if (searchable.Count == original.Count)
                {
                    return;
                }
                OnUiThread(() => Items = new List<WasteListItem>(original));
                return;
            }

            // Case-insensitive match on the waste code, the custom codes or the description.
            var items = original
                .Where(c =>
                    c.WasteCode.ToLower().Contains(Query.ToLower()) ||
                    c.CustomCodes.ToLower().Contains(Query.ToLower()) ||
                    c.Description.ToLower().Contains(Query.ToLower()))
                .ToList();

            // A fresh list each time makes SetField see a new reference and raise the change, even
            // when the matches are unchanged.
            OnUiThread(() => Items = new List<WasteListItem>(items));
        }

        public void Load()
        {
            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                // The resource name is the Waste data prefix plus Data.File; for example, File
                // "list.csv" gives "waste.chemicals.inspection.app.Data.Waste.list.csv". A name
                // absent from the assembly throws FileNotFoundException inside the task.
                var items = AppService.GetRecords<WasteListItem>(
                    "waste.chemicals.inspection.app.Data.Waste." + Data.File, typeof(WasteClassMap));

                OnUiThread(() => Items = new List<WasteListItem>(items));

                // Only Load sets OriginalItems; searches change Items alone.
                OriginalItems = new List<WasteListItem>(items);

                OnUiThread(() => IsBusy = false);

                IsInitialized = true;
            });
        }

        public WasteList Data
        {
            get => _data;
            set
            {
                // The header accordion shows the list itself, the one item that carries its text.
                if (SetField(ref _data, value))
                {
                    // The one-item list is rebuilt only when Data actually changes. DataSource has
                    // no notifying setter, so its change is raised by hand on the next line.
                    DataSource = new List<WasteList> { value };
                    OnPropertyChanged(nameof(DataSource));
                }
            }
        }

        public IList<WasteList> DataSource { get; private set; }

        public IList<WasteListItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public IList<WasteListItem> OriginalItems { get; set; }

        public bool IsSearchBarVisible
        {
            get => _isSearchBarVisible;
            set => SetField(ref _isSearchBarVisible, value);
        }

        public string Query
        {
            get => _query;
            set => SetField(ref _query, value);
        }
    }
}
