/*
 * Loads a country list from a CSV resource chosen by the caller, with an optional filter, and
 * supports filtering it by name. SearchCommand does not filter by itself; it raises the Search
 * event with the current Query, and InvokeSearch does the actual filtering on a background task.
 * OriginalItems keeps the full sorted list, and every search rebuilds Items from it as a new
 * ObservableCollection on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class CountryListViewModel : BaseViewModel, ISearchable
    {
        private ObservableCollection<CountryItem> _items;
        private bool _isSearchBarVisible;
        private string _query;
        private string _title;

        public event EventHandler<string> Search;

        public CountryListViewModel()
        {
            Items = new ObservableCollection<CountryItem>();
            SearchCommand = new Command(DoSearch);
        }
        
        private void DoSearch() => OnSearch(Query);

        public void InvokeSearch(string query)
        {
            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);
                SearchList(Items, OriginalItems, query);
                OnUiThread(() => IsBusy = false);
            });
        }
        
        private void SearchList(ICollection<CountryItem> searchable, ICollection<CountryItem> original, string query)
        {
            // OriginalItems is null until the background Load finishes, so an earlier search does
            // nothing.
            if (original == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(query))
            {
                // When the query is empty and Items already holds every country, the collection is
                // not rebuilt.
                if (searchable.Count == original.Count)
                {
                    return;
                }
                OnUiThread(() => Items = new ObservableCollection<CountryItem>(original));
                return;
            }

            // Only the name is matched, as a case-insensitive substring.
            var filtered = original.Where(c => c.Name.ToLower().Contains(query.ToLower())).ToList();

            OnUiThread(() => Items = new ObservableCollection<CountryItem>(filtered));
        }
        
        /// <summary>
        /// The selector narrows the records before sorting, so OriginalItems and every later search
        /// only ever see the selected countries. Unlike the other loaders, this method changes
        /// neither IsBusy nor IsInitialized.
        /// </summary>
        public void Load(string resource, Type classMap, Func<CountryItem, bool> selector = null)
        {
            Task.Run(() =>
            {
                var countries = AppService.GetRecords<CountryItem>(resource, classMap).ToList();

                if (selector != null)
                {
                    countries = countries.Where(selector).ToList();
                }

                var sorted = countries.OrderBy(r => r.Name).ToList();

                // Assigned on the background thread before Items is queued, so a search that
                // starts after this line can already rebuild from the full list.
                OriginalItems = sorted;
                OnUiThread(() => Items = new ObservableCollection<CountryItem>(sorted));
            });
        }

        public ICommand SearchCommand { get; }

        public ObservableCollection<CountryItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public IList<CountryItem> OriginalItems { get; set; }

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
        
        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }
        
        /// <summary>
        /// The null-conditional call means raising Search with no subscribers does nothing.
        /// </summary>
        protected virtual void OnSearch(string e) => Search?.Invoke(this, e);
    }
}
