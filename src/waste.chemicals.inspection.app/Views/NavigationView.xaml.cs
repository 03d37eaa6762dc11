/*
 * Keeps the menu's selected item in step with the page on screen. The first menu item is selected
 * at construction. While this view is visible, it listens through MessagingCenter for pages
 * sending "OnAppearing" and for "SeperatorMenu" menu items, and selects the matching item.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationView : BaseNavigationView
    {
        public ListView ListView => ListViewMenuItems;

        public NavigationView()
        {
            InitializeComponent();

            IconImageSource = "menu.png";
            // With an empty MenuItems, FirstOrDefault passes null.
            ViewModel.SetSelectedItem(ViewModel.MenuItems.FirstOrDefault());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Both subscriptions last only while visible, because OnDisappearing removes them.
            MessagingCenter.Subscribe<Xamarin.Forms.Page>(this, "OnAppearing", OnPageAppearing);

            MessagingCenter.Subscribe<Models.MenuItem>(this, "SeperatorMenu", OnSeperatorMenu);
        }

        void OnSeperatorMenu(Models.MenuItem item)
        {
            ViewModel.SetSelectedItem(item);
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<Xamarin.Forms.Page>(this, "OnAppearing");

            MessagingCenter.Unsubscribe<Models.MenuItem>(this, "SeperatorMenu");

            base.OnDisappearing();
        }

        void OnPageAppearing(Xamarin.Forms.Page page)
        {
            // Matches only the exact runtime type, so a subclass or an unlisted page selects null.
            var pageInMenu = ViewModel.MenuItems.FirstOrDefault(m => m.TargetType == page.GetType());

            ViewModel.SetSelectedItem(pageInMenu);
        }
    }
}
