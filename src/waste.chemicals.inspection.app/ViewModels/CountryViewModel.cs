using System;
using System.Collections.Generic;
using System.Windows.Input;
using waste.chemicals.inspection.app.Mappings;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    /// <summary>
    /// One country list per tab (OECD, EFTA), all read from the same CSV; a non-empty cell in a
    /// list's column puts the country on that list.
    /// </summary>
    public class CountryViewModel : BaseViewModel
    {
        private const string Resource = "waste.chemicals.inspection.app.Data.Countries.oecd_efta.csv";

        public event EventHandler Initialized;

        public CountryViewModel()
        {
            SearchBarCommand = new Command(ShowSearch);
        }

        public ICommand SearchBarCommand { get; }

        public IList<CountryListViewModel> Items { get; private set; }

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
            var oecd = new CountryListViewModel { Title = "OECD" };
            oecd.Load(Resource, typeof(OecdEftaClassMap), c => !string.IsNullOrEmpty(c.OecdCountry));

            var efta = new CountryListViewModel { Title = "EFTA" };
            efta.Load(Resource, typeof(OecdEftaClassMap), c => !string.IsNullOrEmpty(c.EftaCountry));

            Items = new List<CountryListViewModel> { oecd, efta };

            foreach (var item in Items)
            {
                // The list raises Search and leaves the searching to whoever listens.
                item.Search += (sender, query) => item.InvokeSearch(query);
            }

            IsInitialized = true;
            Initialized?.Invoke(this, EventArgs.Empty);
        }
    }
}
