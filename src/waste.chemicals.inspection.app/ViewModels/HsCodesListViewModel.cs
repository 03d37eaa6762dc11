/*
 * Loads HS code records from an embedded CSV and lets the user filter them by free text. Load
 * keeps two separate copies of the records: OriginalItems, which stays complete, and Items, which
 * the view shows and which each search replaces with a new list. SearchBarCommand toggles the
 * search bar, and SearchCommand filters on a background task using the Query property rather than
 * a parameter.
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
    public class HsCodesListViewModel : BaseViewModel, ISearchable
    {
        private IList<HsCodeItem> _items;
        private bool _isSearchBarVisible;
        private string _query;

        public HsCodesListViewModel()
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

        /// <summary>
        /// Perform search for HS Code
        /// </summary>
        private void Search()
        {
            // Busy state and the new Items are posted through OnUiThread, while the filtering
            // itself stays off the UI thread.
            Task.Run(() =>
            {
                OnUiThread(() => { IsBusy = true; });

                SearchList(Items, OriginalItems);

                OnUiThread(() => { IsBusy = false; });
            });
        }

        private void SearchList(ICollection<HsCodeItem> searchable, ICollection<HsCodeItem> original)
        {
            // Until Load has filled OriginalItems this returns quietly, so an early search does
            // nothing.
            if (original == null || !original.Any())
            {
                return;
            }

            // no query, reset the list
            if (string.IsNullOrEmpty(Query))
            {
                // Only counts are compared; a list the same size as the original is treated as
                // unfiltered.
                if (searchable.Count == original.Count)
                {
                    return;
                }

                OnUiThread(() =>
                {
                    Items = new List<HsCodeItem>(original);
                });

                return;
            }

            // query exists, populate new list
            var items = original
                .Where
                (
                    c =>
                        c.Name.ToLower().Contains(Query.ToLower()) ||
                        c.CasNumbers.ToLower().Contains(Query.ToLower()) ||
                        c.HsCode.ToLower().Contains(Query.ToLower()) ||
                        c.HsCodePure.ToLower().Contains(Query.ToLower()) ||
                        c.AdditionalInformation.ToLower().Contains(Query.ToLower()) ||
                        c.FootNote.ToLower().Contains(Query.ToLower())
                )
                .ToList();

            // Matching is a lowered substring test across six fields, so query "acid" keeps an
            // item whose Name is "Acetic Acid" even if none of its code fields match.
            OnUiThread(() =>
            {
                Items = new List<HsCodeItem>(items);
            });
        }

        public void Load()
        {
            Task.Run(() =>
            {
                OnUiThread(() => { IsBusy = true; });

                // Column mapping comes from HsCodeClassMap.
                var items = AppService.GetRecords<HsCodeItem>("waste.chemicals.inspection.app.Data.Chemicals.hs_codes.csv", typeof(HsCodeClassMap));

                OnUiThread(() =>
                {
                    Items = new List<HsCodeItem>(items);
                });

                // A second list instance, so replacing Items during a search never changes the
                // full set kept here.
                OriginalItems = new List<HsCodeItem>(items);

                OnUiThread(() => { IsBusy = false; });

                // Load itself does not check IsInitialized, so each call reads the file again.
                IsInitialized = true;
            });
        }

        public IList<HsCodeItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public IList<HsCodeItem> OriginalItems { get; set; }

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
