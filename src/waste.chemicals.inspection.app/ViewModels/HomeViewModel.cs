/*
 * Builds the home screen's four shortcut lists, one per content area, from embedded XML resources.
 * Initialize parses all four on a background task, then assigns the lists on the main thread. Each
 * ShortCut remembers a page type and its category position, and when its command fires it creates
 * that page, passes the position as Index and navigates to it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        private IList<ShortCut> _wasteItems;
        private IList<ShortCut> _chemicalsItems;
        private IList<ShortCut> _popsItems;
        private IList<ShortCut> _safetyItems;

        /// <summary>
        /// One ShortCut per category in resource order; Index is the zero-based position, so the
        /// third category gets Index 2.
        /// </summary>
        private static IList<ShortCut> GetData(string resource, Type pageType)
        {
            var data = AppService.GetResourceData<DataFlow>(resource);
            var index = 0;

            List<ShortCut> list = new List<ShortCut>();

            foreach (var category in data.Category)
            {
                var shortCut = new ShortCut(pageType)
                {
                    Header = category.Title,
                    Index = index
                };
                list.Add(shortCut);

                index++;
            }

            return list;
        }

        /// <summary>
        /// IsInitialized is set only at the end of the background task, so a second call made
        /// before then parses the resources again.
        /// </summary>
        public void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }

            Task.Run(() =>
            {
                var waste = GetData("waste.chemicals.inspection.app.Data.Content.Waste.xml", typeof(WasteFlowView));
                var chemicals = GetData("waste.chemicals.inspection.app.Data.Content.Chemicals.xml", typeof(ChemicalsFlowView));
                var pops = GetData("waste.chemicals.inspection.app.Data.Content.Pops.xml", typeof(PopsFlowView));
                var safety = GetData("waste.chemicals.inspection.app.Data.Content.Safety.xml", typeof(SafetyFlowView));

                Device.BeginInvokeOnMainThread(() =>
                {
                    WasteItems = waste;
                    ChemicalsItems = chemicals;
                    PopsItems = pops;
                    SafetyItems = safety;
                });

                // This runs once the main-thread assignment has been posted, not necessarily after
                // it has run.
                IsInitialized = true;
            });
        }

        public IList<ShortCut> WasteItems
        {
            get => _wasteItems;
            set => SetField(ref _wasteItems, value);
        }

        public IList<ShortCut> ChemicalsItems
        {
            get => _chemicalsItems;
            set => SetField(ref _chemicalsItems, value);
        }

        public IList<ShortCut> PopsItems
        {
            get => _popsItems;
            set => SetField(ref _popsItems, value);
        }

        public IList<ShortCut> SafetyItems
        {
            get => _safetyItems;
            set => SetField(ref _safetyItems, value);
        }
    }

    public class ShortCut
    {
        private readonly Type _pageType;

        public ShortCut(Type pageType)
        {
            _pageType = pageType;
            ActionCommand = new Command(GoTo);
        }

        /// <summary>
        /// The page type needs a public parameterless constructor; Index is set by reflection only
        /// when the page has such a property, otherwise the page keeps its own default.
        /// </summary>
        private async void GoTo()
        {
            var page = (Page)Activator.CreateInstance(_pageType);
            page.GetType().GetRuntimeProperty("Index")?.SetValue(page, Index);

            await NavigationService.NavigateTo(page);
        }

        public string Header { get; set; }
        public int Index { get; set; }
        public ICommand ActionCommand { get; }
    }
}
