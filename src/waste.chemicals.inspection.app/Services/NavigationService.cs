using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Services
{
    /// <summary>
    /// Pushes pages onto the detail NavigationPage of the main page.
    /// </summary>
    public static class NavigationService
    {
        private static NavigationPage _navPage;

        public static void SetNavPage(NavigationPage page) => _navPage = page;

        public static Task NavigateTo(Type pageType) => NavigateTo((Page)Activator.CreateInstance(pageType));

        public static Task NavigateTo(Page page)
        {
            // After OnSleep cleared it, the detail page is taken from the main page again.
            if (_navPage == null)
                _navPage = (NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail;

            return _navPage.PushAsync(page);
        }
    }
}
