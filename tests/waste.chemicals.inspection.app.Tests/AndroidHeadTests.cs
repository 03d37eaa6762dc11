/*
 * Drives the app's Android head through its renderers and services. Each test starts the app with
 * Phone.Start, then either walks the Forms navigation (Home list, guidance tab, accordion
 * sections) or renders one control with Render and inspects the native view it produced. Current
 * reads the page on top of the NavigationPage in the root's Detail, so it only works once Start
 * has set that detail. Side effects such as viewer intents are checked through the text
 * Phone.Output returns for an action.
 */
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Java.Lang;
using Plugin.CurrentActivity;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Droid.Controls;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using DroidSearchBarRenderer = waste.chemicals.inspection.app.Droid.Controls.SearchBarRenderer;

namespace waste.chemicals.inspection.app.Tests
{
    public class AndroidHeadTests
    {
        /// <summary>
        /// Casting Detail to NavigationPage throws InvalidCastException if the detail is any other
        /// kind of page.
        /// </summary>
        static Page Current(RootPage root) => ((NavigationPage)root.Detail).CurrentPage;

        /// <summary>
        /// Builds the platform renderer for the element against the current activity and casts it
        /// to the renderer type the test names; a wrong T fails with InvalidCastException rather
        /// than giving null.
        /// </summary>
        static T Render<T>(VisualElement element) =>
            (T)Platform.CreateRendererWithContext(element, CrossCurrentActivity.Current.Activity);

        /// <summary>
        /// Selecting an item in Home's WasteList is what navigates. The test waits for the list to
        /// have items first, since they may not be there right after start. It then waits again
        /// until the WasteFlowView is on top before casting.
        /// </summary>
        static async Task<WasteFlowView> OpenFirstWasteShortcut(RootPage root)
        {
            var list = ((HomeView)Current(root)).FindByName<ListView>("WasteList");
            // On a null ItemsSource, Count > 0 gives a null bool?, which compares unequal to true,
            // so the wait keeps polling until items arrive.
            await Phone.Until(() => (list.ItemsSource as IList)?.Count > 0);
            list.SelectedItem = ((IList)list.ItemsSource)[0];
            await Phone.Until(() => Current(root) is WasteFlowView);
            return (WasteFlowView)Current(root);
        }

        [Fact]
        public void LauncherStartsTheAppOnHome()
        {
            var root = Phone.Start();

            // IsType needs the exact type, so a page derived from HomeView would also fail here.
            var home = Assert.IsType<HomeView>(Current(root));
            Assert.Equal("Home", home.Title);
        }

        [Fact]
        public async Task AfterSleepAndResumeAHomeShortcutStillOpensItsPage()
        {
            var root = Phone.Start();

            // The shortcut is opened only after a full sleep and resume. Any state that Home or
            // its navigation loses on sleep would make OpenFirstWasteShortcut fail its wait or its
            // cast.
            Xamarin.Forms.Application.Current.SendSleep();
            Xamarin.Forms.Application.Current.SendResume();

            await OpenFirstWasteShortcut(root);
        }

        [Fact]
        public async Task TappingADocumentInAGuidancePageStartsAPdfViewer()
        {
            // Children[0] is the first tab of the waste guidance flow.
            var tab = (await OpenFirstWasteShortcut(Phone.Start())).Children[0];
            // Section is a function rather than a variable, so each call searches the current tree
            // again and picks up section views built after the tab loads or after the tap.
            Accordion.SectionView Section() => tab.Descendants().OfType<Accordion.SectionView>()
                .FirstOrDefault(s => ((FlowItem)s.BindingContext).Header == "Documents to check");
            await Phone.Until(() => Section() != null);
            var header = Section().Children[0];
            ((TapGestureRecognizer)header.GestureRecognizers[0]).SendTapped(header);
            // First throws if no row is bound to a Document with that Id, so a missing document
            // fails here rather than at the tap.
            var row = Section().Descendants().OfType<StackLayoutList>().SelectMany(l => l.Children)
                .First(r => (r.BindingContext as Document)?.Id == "basel_convention.pdf");
            var storage = new System.IO.DirectoryInfo(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath);
            // Old PDFs are deleted so that exactly one exported file exists after the tap; any
            // leftover would make Single below throw.
            foreach (var old in storage.GetFiles("*.pdf"))
                old.Delete();

            var output = Phone.Output(() => ((TapGestureRecognizer)row.GestureRecognizers[0]).SendTapped(row));

            // The PDF is copied to the one export file in external storage, which the viewer is given.
            var export = storage.GetFiles("*.pdf").Single();
            // The viewer is started with the PDF MIME type and a content URI from the app's
            // provider, ending in the export file's name.
            Assert.Equal($"start android.intent.action.VIEW application/pdf content://waste.chemicals.inspection.app.provider/{export.Name}\n", output);
            // The export must match the bundled asset byte for byte; the asset is read from
            // Assets/Documents/pdf under the test's base directory.
            Assert.Equal(System.IO.File.ReadAllBytes(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Assets/Documents/pdf/basel_convention.pdf")),
                System.IO.File.ReadAllBytes(export.FullName));
        }

        [Fact]
        public void HtmlLabelShowsItsHtmlWithLinksInLinkColourAndListsThroughTheTagHandler()
        {
            Phone.Start();
            var label = new HtmlLabel
            {
                Text = "See <a href=\"http://www.basel.int\">Basel</a><ul><li>one</li><li>two</li></ul>\n",
                LinkColor = Color.WhiteSmoke
            };

            var control = Render<HtmlLabelRenderer>(label).Control;

            var text = (SpannableStringBuilder)control.TextFormatted;
            // Tags are stripped in the rendered text: the link keeps only its caption and each
            // list item becomes its own line, giving "See Basel\none\ntwo".
            Assert.Equal("See Basel\none\ntwo", text.ToString());
            Assert.Equal("http://www.basel.int", ((URLSpan)text.GetSpans(0, text.Length(), Class.FromType(typeof(URLSpan))).Single()).URL);
            // There is one MyBullet span per list item, so two.
            Assert.Equal(2, text.GetSpans(0, text.Length(), Class.FromType(typeof(MyBullet))).Length);
            // After rendering, label.Text contains "<lix>", which the text as set did not, so
            // rendering rewrites the element's own Text.
            Assert.Contains("<lix>", label.Text);
            // LinkMovementMethod together with Clickable lets the URLSpan react to taps; the link
            // colour is LinkColor converted with ToAndroid.
            Assert.Same(LinkMovementMethod.Instance, control.MovementMethod);
            Assert.True(control.Clickable);
            Assert.Equal(Color.WhiteSmoke.ToAndroid(), control.LinkTextColor);
        }

        [Fact]
        public void CustomListViewRendererTakesSelectorFromLocalStyleAndScrollBarFromTheList()
        {
            var root = Phone.Start();

            // The flyout's menu and Home's topic list go through the same renderer but come out
            // differently: the menu gets a drawable selector and keeps its scroll bar, while the
            // topic list has it turned off.
            var menu = Render<CustomListViewRenderer>(root.Flyout.FindByName<CustomListView>("ListViewMenuItems"));
            var topics = Render<CustomListViewRenderer>(((HomeView)Current(root)).FindByName<CustomListView>("WasteList"));

            // GetIdentifier returns 0 for an unknown name, so without this check a missing
            // drawable would still pass the equality below.
            Assert.NotEqual(0, menu.Control.Selector);
            Assert.Equal(menu.Resources.GetIdentifier("navigationstyle", "drawable", "waste.chemicals.inspection.app"), menu.Control.Selector);
            Assert.True(menu.Control.VerticalScrollBarEnabled);
            Assert.False(topics.Control.VerticalScrollBarEnabled);
        }

        [Fact]
        public void SearchBarRendererTintsTheSearchIconWithThePlaceholderColour()
        {
            Phone.Start();

            var renderer = Render<DroidSearchBarRenderer>(new SearchBar { PlaceholderColor = Color.Gray });
            var control = renderer.Control;

            // The magnifier icon is found inside the native SearchView by its framework id name
            // android:id/search_mag_icon.
            var icon = (Android.Widget.ImageView)control.FindViewById(control.Resources.GetIdentifier("android:id/search_mag_icon", null, null));
            Assert.Equal(Color.Gray.ToAndroid(), icon.ColorFilter);
            // Detached, the renderer has no element to take a colour from.
            renderer.SetElement(null);
            // Detaching with SetElement(null) must leave the existing filter in place rather than
            // clear it or throw.
            Assert.Equal(Color.Gray.ToAndroid(), icon.ColorFilter);
        }

        [Fact]
        public async Task TabbedPageRendererSelectsTheCurrentPagesTab200MsLater()
        {
            Phone.Start();
            var page = new TabbedPage { Children = { new ContentPage(), new ContentPage(), new ContentPage() } };
            // Child 1 of the rendered tabbed page is taken as its TabLayout; the cast fails if the
            // renderer orders its children differently.
            var tabs = (TabLayout)Render<CustomTabbedPageRenderer>(page).GetChildAt(1);
            var watch = Stopwatch.StartNew();

            // The tab strip follows on a delay: right after CurrentPage changes it still shows tab
            // 0. Tab 2 is selected only about 200 ms later, and the 190 ms bound leaves 10 ms for
            // timer slack.
            page.CurrentPage = page.Children[2];

            Assert.Equal(0, tabs.SelectedTabPosition);
            await Phone.Until(() => tabs.SelectedTabPosition == 2);
            Assert.True(watch.ElapsedMilliseconds >= 190);

            // A page gone before the tab is selected leaves the strip as it is (the phone would
            // end the app on an exception in the callback).
            page.CurrentPage = page.Children[0];
            page.Children.Clear();
            // 400 ms is twice the 200 ms delay, long enough for the pending selection to have run.
            await Task.Delay(400);
            Assert.Equal(2, tabs.SelectedTabPosition);
        }
    }
}
