/*
 * Builds the app's side menu and turns a selection into navigation. Setting SelectedItem either
 * opens the entry's page through NavigationService or, for separators and entries without a page,
 * only sends a MessagingCenter message. SetSelectedItem moves the highlight without opening
 * anything.
 */
using System.Collections.Generic;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Resources;
using waste.chemicals.inspection.app.Services;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class NavigationViewModel : BaseViewModel
    {
        /// <summary>
        /// Changed only by SelectedItem's navigating branch or by SetSelectedItem.
        /// </summary>
        private Models.MenuItem _selectedItem;

        public NavigationViewModel()
        {
            // Entries appear in list order. The separators have neither Title nor TargetType, so
            // selecting one takes the IsSeperator branch of SelectedItem.
            MenuItems = new List<Models.MenuItem>
            {
                new Models.MenuItem { Title = StringResources.Home, TargetType = typeof(HomeView) },
                new Models.MenuItem { IsSeperator = true },
                new Models.MenuItem { Title = StringResources.Waste, TargetType = typeof(WasteFlowView) },
                new Models.MenuItem { Title = "Waste lists", TargetType = typeof(WasteListsView), IsSubMenuItem = true },
                new Models.MenuItem { Title = StringResources.WasteTreatmentCodes, TargetType = typeof(WasteTreatmentView), IsSubMenuItem = true },
                new Models.MenuItem { Title = StringResources.WasteStreamLibrary, TargetType = typeof(WasteStreamLibraryView), IsSubMenuItem = true },
                new Models.MenuItem { Title = StringResources.Chemicals, TargetType = typeof(ChemicalsFlowView) },
                new Models.MenuItem { Title = StringResources.ChemicalsList, TargetType = typeof(ChemicalsListView), IsSubMenuItem = true },
                new Models.MenuItem { Title = StringResources.HsCodes, TargetType = typeof(HsCodesListView), IsSubMenuItem = true },
                new Models.MenuItem { Title = StringResources.Pops, TargetType = typeof(PopsFlowView) },
                new Models.MenuItem { Title = StringResources.PopsList, TargetType = typeof(PopsListView), IsSubMenuItem = true },
                new Models.MenuItem { Title = StringResources.Safety, TargetType = typeof(SafetyFlowView) },
                new Models.MenuItem { Title = StringResources.Characteristics, TargetType = typeof(CharacteristicsView), IsSubMenuItem = true },
                new Models.MenuItem { IsSeperator = true },
                new Models.MenuItem { Title = StringResources.Contacts, TargetType = typeof(ContactsView) },
                new Models.MenuItem { Title = "Countries", TargetType = typeof(CountryView) },
                new Models.MenuItem { Title = StringResources.Documents, TargetType = typeof(DocumentView) },
                new Models.MenuItem { Title = StringResources.About, TargetType = typeof(AboutView) },
            };
        }

        public IList<Models.MenuItem> MenuItems { get; }

        /// <summary>
        /// Choosing an entry opens its page; a separator or an entry with no page only sends its
        /// message, and the highlight stays where it was.
        /// </summary>
        public Models.MenuItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Null and the entry already selected are ignored, so picking the current entry
                // again pushes no second copy of its page.
                if (value == null || value == _selectedItem)
                    return;

                if (value.IsSeperator)
                {
                    // The message carries the currently selected entry rather than the separator,
                    // falling back to the separator only when nothing has been selected yet;
                    // _selectedItem is left as it was.
                    MessagingCenter.Send(_selectedItem ?? value, "SeperatorMenu");
                    return;
                }

                // Tested after IsSeperator, because separators also have no TargetType.
                if (value.TargetType == null)
                {
                    MessagingCenter.Send(value, "DisabledMenu");
                    return;
                }

                // The selection changes and SelectedMenu goes out before the page is created. The
                // Task from NavigateTo is not awaited, so the setter returns before the push
                // completes.
                SetField(ref _selectedItem, value);
                MessagingCenter.Send(value, "SelectedMenu");
                NavigationService.NavigateTo(value.TargetType);
            }
        }

        /// <summary>
        /// Highlights an entry without opening its page; null clears the highlight.
        /// </summary>
        public void SetSelectedItem(Models.MenuItem item)
        {
            // Writes the field directly, skipping the setter's checks and navigation. It always
            // raises the change, so a bound list refreshes its highlight even when the value is
            // the same.
            _selectedItem = item;
            OnPropertyChanged(nameof(SelectedItem));
        }
    }
}
