using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    /// <summary>
    /// One document list per category of the documents resource, each shown as a tab.
    /// </summary>
    public class DocumentViewModel : BaseViewModel
    {
        public event EventHandler Initialized;

        public DocumentViewModel()
        {
            SearchBarCommand = new Command(ShowSearch);
        }

        public ICommand SearchBarCommand { get; }

        public IList<DocumentListViewModel> Items { get; private set; }

        /// <summary>
        /// The toolbar belongs to the whole page, so it shows or hides the search bar of every tab.
        /// </summary>
        private void ShowSearch()
        {
            foreach (var item in Items)
            {
                item.IsSearchBarVisible = !item.IsSearchBarVisible;
            }
        }

        public void Initialize()
        {
            var data = AppService.GetResourceData<DocumentLists>(
                "waste.chemicals.inspection.app.Data.Documents.Documents.xml");

            Items = new List<DocumentListViewModel>();

            foreach (var category in data.Category)
            {
                var documents = category.Doc
                    .Select(d => new Document { Id = d.Id, Type = d.Type, Title = d.Title })
                    .ToList();

                var item = new DocumentListViewModel
                {
                    Title = category.Title,
                    OriginalItems = documents,
                    Items = new ObservableCollection<Document>(documents)
                };

                // The list raises Search and leaves the searching to whoever listens.
                item.Search += (sender, query) => item.InvokeSearch(query);

                Items.Add(item);
            }

            IsInitialized = true;
            Initialized?.Invoke(this, EventArgs.Empty);
        }
    }
}
