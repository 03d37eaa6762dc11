/*
 * Loads the chemicals CSV into a searchable list and filters it by the text in Query. Load keeps
 * two separate copies of the data: Items is the bound, filtered view, and OriginalItems is the
 * full source that every search starts from. Search runs its filter on a background task and
 * assigns the result on the UI thread.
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
    public class ChemicalsListViewModel : BaseViewModel, ISearchable
    {
        private IList<ChemicalItem> _items;
        private bool _isSearchBarVisible;
        private string _query;

        public ChemicalsListViewModel()
        {
            SearchBarCommand = new Command(ShowSearch);
            SearchCommand = new Command(Search);
        }

        public ICommand SearchBarCommand { get; }
        public ICommand SearchCommand { get; }

        private void ShowSearch()
        {
            // Toggles visibility only; hiding the bar leaves Query and the current filter as they
            // are.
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

        private void SearchList(ICollection<ChemicalItem> searchable, ICollection<ChemicalItem> original)
        {
            // Until Load has filled OriginalItems there is nothing to filter, so a search is
            // ignored.
            if (original == null || !original.Any())
            {
                return;
            }

            // An empty query restores the full list, but skips the reassignment when Items already
            // has every record, which avoids redrawing the list for nothing.
            if (string.IsNullOrEmpty(Query))
            {
                if (searchable.Count == original.Count)
                {
                    return;
                }
                OnUiThread(() => Items = new List<ChemicalItem>(original));
                return;
            }

            // The match is a case-insensitive substring test on the name or the CAS number text;
            // for example, a query of "ACE" matches a name containing "acetone".
            var filtered = original
                .Where(c => c.Name.ToLower().Contains(Query.ToLower()) || c.CasNumbers.ToLower().Contains(Query.ToLower()))
                .ToList();

            OnUiThread(() => Items = new List<ChemicalItem>(filtered));
        }

        public void Load()
        {
            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                var chemicals = AppService.GetRecords<ChemicalItem>(
                    "waste.chemicals.inspection.app.Data.Chemicals.chemicals_list.csv",
                    typeof(ChemicalClassMap));

                // Items and OriginalItems are separate lists, so replacing Items with a filtered
                // copy never shrinks the source.
                OnUiThread(() => Items = new List<ChemicalItem>(chemicals));

                OriginalItems = new List<ChemicalItem>(chemicals);

                OnUiThread(() => IsBusy = false);

                IsInitialized = true;
            });
        }

        public IList<ChemicalItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public IList<ChemicalItem> OriginalItems { get; set; }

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
