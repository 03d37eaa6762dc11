/*
 * Backs the searchable POPs list. Load reads the CSV on a background task into Items and
 * OriginalItems, and every search filters from OriginalItems. Search runs the filter off the UI
 * thread, assigns the result to Items on the main thread and raises IsBusy around the work.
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
    /// Searchable POPs list; OriginalItems holds the full CSV set and Items holds what is shown.
    /// </summary>
    public class PopsListViewModel : BaseViewModel, ISearchable
    {
        private IList<PopsListItem> _items;
        private bool _isSearchBarVisible;
        private string _query;

        public PopsListViewModel()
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

        private void SearchList(ICollection<PopsListItem> searchable, ICollection<PopsListItem> original)
        {
            // Until Load has filled OriginalItems there is nothing to search, and the call does
            // nothing.
            if (original == null || !original.Any())
            {
                return;
            }

            // An empty query brings back the full list unless it is shown already.
            if (string.IsNullOrEmpty(Query))
            {
                // Equal counts are taken to mean the full list is already shown. For example, with
                // 40 items loaded and 40 shown, clearing the query assigns nothing.
                if (searchable.Count == original.Count)
                {
                    return;
                }
                OnUiThread(() => Items = new List<PopsListItem>(original));
                return;
            }

            // Case-insensitive substring match on the name.
            var filtered = original
                .Where(c => c.Name.ToLower().Contains(Query.ToLower()))
                .ToList();

            // A new list is built each time, so SetField always sees a different reference and
            // raises the change, even when the matches are the same.
            OnUiThread(() => Items = new List<PopsListItem>(filtered));
        }

        public void Load()
        {
            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                // GetRecords has already materialised the rows, so the two lists built below are
                // separate lists over the same item objects.
                var pops = AppService.GetRecords<PopsListItem>(
                    "waste.chemicals.inspection.app.Data.Chemicals.pops_list.csv",
                    typeof(PopsListClassMap));

                OnUiThread(() => Items = new List<PopsListItem>(pops));

                // Set directly on the background thread; searches only replace Items, never
                // OriginalItems.
                OriginalItems = new List<PopsListItem>(pops);

                OnUiThread(() => IsBusy = false);

                // Set once the UI updates are queued, not after they have run.
                IsInitialized = true;
            });
        }

        public IList<PopsListItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public IList<PopsListItem> OriginalItems { get; set; }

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
