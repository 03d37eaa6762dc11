using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xunit;

namespace waste.chemicals.inspection.app.Tests
{
    public class AndroidHeadTests
    {
        [Fact]
        public void LauncherStartsTheAppOnHome()
        {
            var root = Phone.Start();

            var home = Assert.IsType<HomeView>(((NavigationPage)root.Detail).CurrentPage);
            Assert.Equal("Home", home.Title);
        }
    }
}
