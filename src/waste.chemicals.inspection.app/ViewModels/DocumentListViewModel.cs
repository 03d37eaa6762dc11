/*
 * Holds a document list that the user can filter by title. SearchCommand only raises the Search
 * event with the current Query, while InvokeSearch does the filtering itself on a background task.
 * OriginalItems keeps the full list and is only read, and Items is swapped for a new collection
 * holding the matches, so clearing the query can restore everything. IsBusy is set before and
 * after the filtering through OnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class DocumentListViewModel : BaseViewModel, ISearchable
    {
        private ObservableCollection<Document> _items;
        private bool _isSearchBarVisible;
        private string _query;
        private string _title;

        /// <summary>
        /// Raised by SearchCommand with the Query text; no filtering in this class runs in response
        /// to it.
        /// </summary>
        public event EventHandler<string> Search;

        public DocumentListViewModel()
        {
            Items = new ObservableCollection<Document>();
            SearchCommand = new Command(DoSearch);
        }

        public ICommand SearchCommand { get; }

        private void DoSearch()
        {
            OnSearch(Query);
        }

        /// <summary>
        /// Returns at once; filtering runs on a thread-pool task, and results reach Items through
        /// OnUiThread.
        /// </summary>
        public void InvokeSearch(string query)
        {
            Task.Run(() =>
            {
                OnUiThread(() => { IsBusy = true; });

                SearchList(Items, OriginalItems, query);

                OnUiThread(() => { IsBusy = false; });
            });
        }

        private void SearchList(ICollection<Document> searchable, ICollection<Document> original, string query)
        {
            if (original == null || !original.Any())
            {
                return;
            }

            // no query, reset the list
            if (string.IsNullOrEmpty(query))
            {
                // Counts are compared, not contents: a list already the same size as the original
                // is taken as unfiltered and left alone.
                if (searchable.Count == original.Count)
                {
                    return;
                }

                OnUiThread(() =>
                {
                    Items = new ObservableCollection<Document>(original);
                });

                return;
            }

            // query exists, populate new list
            var items = original
                .Where
                (
                    c =>
                        c.Title.ToLower().Contains(query.ToLower())
                )
                .ToList();

            // Both sides are lowered before matching, so query "perm" keeps a title "Permit
            // Guide"; an empty result still replaces Items with an empty collection.
            OnUiThread(() =>
            {
                Items = new ObservableCollection<Document>(items);
            });
        }

        public ObservableCollection<Document> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public IList<Document> OriginalItems { get; set; }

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

        protected virtual void OnSearch(string e)
        {
            Search?.Invoke(this, e);
        }
    }
}
