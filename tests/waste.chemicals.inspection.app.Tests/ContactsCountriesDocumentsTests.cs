/*
 * Checks the contacts, countries and documents pages, both through the UI after Phone.Start and
 * directly through their view models. Shown reads the ItemsSource of a tab's one ListView. Type
 * sets the tab's SearchBar text, then waits through reflection until the binding context's Items
 * property holds a different object, so a search has to replace Items rather than edit it in
 * place. The view-model tests create the models themselves, call Initialize or Load, and poll with
 * Phone.Until until the data appears.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xunit;

namespace waste.chemicals.inspection.app.Tests
{
    public class ContactsCountriesDocumentsTests
    {
        /// <summary>
        /// Resource name of the embedded CSV the country lists read; it is passed to Load together
        /// with the class map below.
        /// </summary>
        const string Countries = "waste.chemicals.inspection.app.Data.Countries.oecd_efta.csv";
        /// <summary>
        /// The class map is looked up by name in the app's assembly; Assembly.GetType returns null
        /// rather than throwing when the name does not match.
        /// </summary>
        static readonly System.Type CountryMap =
            typeof(CountryListViewModel).Assembly.GetType("waste.chemicals.inspection.app.Mappings.OecdEftaClassMap");

        static Page Current(RootPage root) => ((NavigationPage)root.Detail).CurrentPage;

        /// <summary>
        /// Single fails if the tab holds no ListView or more than one. ToList takes a snapshot, so
        /// later changes to the list are not seen by the result.
        /// </summary>
        static IList<T> Shown<T>(Page tab) =>
            ((IEnumerable<T>)tab.Descendants().OfType<ListView>().Single().ItemsSource).ToList();

        // Whether a contact shows its organisation, e-mail, second e-mail and website.
        static IEnumerable<bool> Fields(View contact) => ((StackLayout)contact).Children.Skip(1).Select(v => v.IsVisible);

        /// <summary>
        /// Names come out in ItemsSource order, so the name-order assertions check the order the
        /// tab shows.
        /// </summary>
        static IList<string> Names(Page tab) => Shown<CountryItem>(tab).Select(c => c.Name).ToList();

        /// <summary>
        /// Items is read before typing and the wait ends only when it becomes a different
        /// reference. A search that kept the same collection object would never satisfy this wait.
        /// </summary>
        static async Task Type(Page tab, string text)
        {
            // The property is found by name because the tabs' view models are of different types;
            // they only need a property called Items.
            var items = tab.BindingContext.GetType().GetProperty("Items");
            var before = items.GetValue(tab.BindingContext);
            tab.Descendants().OfType<SearchBar>().Single().Text = text;
            await Phone.Until(() => items.GetValue(tab.BindingContext) != before);
        }

        // Home's Contacts label and the menu open the contacts; a country opens to its
        // EA and customs contacts, and a tapped address opens in the mail app or the browser.
        [Fact]
        public async Task ContactsOpenByCountryWithTheirAddresses()
        {
            var root = Phone.Start();
            Phone.Tap(((HomeView)Current(root)).FindByName<Label>("ContactsLabel"));
            var page = Assert.IsType<ContactsView>(Current(root));
            var accordion = page.Descendants().OfType<Accordion>().Single();
            // One section per country in the contact data, in the order asserted below.
            await Phone.Until(() => accordion.Children.Count == 4);
            var sections = accordion.Children.Cast<Accordion.SectionView>().ToList();
            Assert.Equal(new[] { "Austria", "Belgium", "Germany", "Netherlands" },
                sections.Select(s => ((ContactItemViewModel)s.BindingContext).Country));

            // A collapsed section holds only its header, which is its last child. Expanding it
            // puts the body in front as the first child, which is why the lists are searched under
            // Children.First().
            Phone.Tap(sections[3].Children.Last());
            var lists = sections[3].Children.First().Descendants().OfType<StackLayoutList>().ToList();
            Assert.Equal(new[] { "Waste shipment desk", "Jan de Vries" },
                lists[0].Children.Select(v => ((Contact)v.BindingContext).Name));
            // Fields skips the name row, so {true, true, false, true} means organisation, e-mail
            // and website are shown, and the second e-mail is not.
            Assert.Equal(new[] { true, true, false, true }, Fields(lists[0].Children[0]));
            Assert.Equal(new[] { true, true, false, false }, Fields(lists[1].Children.Single()));
            var desk = ((StackLayout)lists[0].Children[0]).Children;
            // desk[2] and desk[4] are the e-mail and website rows, and their second child is the
            // tappable value. The tap prints the URI it opens: a mailto: address for e-mail, the
            // address itself for the site.
            Assert.Equal("open mailto:desk@example.nl\n", Phone.Output(() => Phone.Tap(((StackLayout)desk[2]).Children[1])));
            Assert.Equal("open http://www.example.nl/\n", Phone.Output(() => Phone.Tap(((StackLayout)desk[4]).Children[1])));

            // Expanding Germany collapses the Netherlands back to its header alone, so only one
            // country is open at a time.
            Phone.Tap(sections[2].Children.Last());
            Assert.False(((ContactItemViewModel)sections[3].BindingContext).IsExpanded);
            Assert.Single(sections[3].Children);
            lists = sections[2].Children.First().Descendants().OfType<StackLayoutList>().ToList();
            // Germany's one EA contact hides all four optional rows. The second list's container
            // is hidden, so a country with no customs contacts shows no customs block.
            Assert.Equal(new[] { false, false, false, false }, Fields(lists[0].Children.Single()));
            Assert.False(((View)lists[1].Parent).IsVisible);

            // After going back, the menu must open the contacts page as well.
            await ((NavigationPage)root.Detail).PopAsync();
            Phone.OpenFromMenu<ContactsView>(root, "Contacts");
        }

        // A tab per list with its countries in name order; the search narrows the tab,
        // shows the empty state when nothing matches, and Back closes the search bars first.
        [Fact]
        public async Task CountriesTabsSearchAndBack()
        {
            var root = Phone.Start();
            var page = Phone.OpenFromMenu<CountryView>(root, "Countries");
            // Waits until both tabs exist and each list shows at least one country.
            await Phone.Until(() => page.Children.Count == 2 && page.Children.All(t => Shown<CountryItem>(t).Any()));
            Assert.Equal(new[] { "OECD", "EFTA" }, page.Children.Select(t => t.Title));
            // Each list is sorted by name, and a country can appear in both lists.
            Assert.Equal(new[] { "Austria", "Iceland", "Japan", "Norway", "Switzerland" }, Names(page.Children[0]));
            Assert.Equal(new[] { "Iceland", "Liechtenstein", "Norway", "Switzerland" }, Names(page.Children[1]));

            ((IMenuItemController)page.ToolbarItems.Single()).Activate();
            var oecd = page.Children[0];
            Assert.True(oecd.Descendants().OfType<SearchBar>().Single().IsVisible);
            // Upper-case "LAND" still matches Iceland and Switzerland, so the search ignores case.
            // The EFTA tab keeps its four countries, so only the tab typed in is filtered.
            await Type(oecd, "LAND");
            Assert.Equal(new[] { "Iceland", "Switzerland" }, Names(oecd));
            Assert.Equal(4, Names(page.Children[1]).Count);
            // The empty-state label stays in the tree throughout; only its visibility changes.
            var empty = oecd.Descendants().OfType<Label>().Single(l => l.Text == "no countries found");
            Assert.False(empty.IsVisible);
            await Type(oecd, "xyz");
            Assert.True(empty.IsVisible);

            // The first Back is consumed (returns true) and only hides every tab's search bar
            // while the page stays. The second Back returns to Home.
            Assert.True(root.SendBackButtonPressed());
            Assert.Same(page, Current(root));
            Assert.All(page.Children, t => Assert.False(t.Descendants().OfType<SearchBar>().Single().IsVisible));
            root.SendBackButtonPressed();
            await Phone.Until(() => Current(root) is HomeView);
        }

        // A tab per document category; the search narrows by title; a chosen document
        // opens in the phone's PDF viewer.
        [Fact]
        public async Task DocumentsTabsSearchAndOpen()
        {
            var root = Phone.Start();
            var page = Phone.OpenFromMenu<DocumentView>(root, "Documents");
            Assert.Equal(new[] { "Conventions", "Guidance" }, page.Children.Select(t => t.Title));
            var tab = page.Children[0];
            // Conventions holds three documents and Guidance holds one.
            Assert.Equal(3, Shown<Document>(tab).Count);
            Assert.Equal("inspection_manual.pdf", Shown<Document>(page.Children[1]).Single().Id);

            ((IMenuItemController)page.ToolbarItems.Single()).Activate();
            // Lower-case "rotterdam" matches the title "Rotterdam Convention".
            await Type(tab, "rotterdam");
            var document = Shown<Document>(tab).Single();
            Assert.Equal("Rotterdam Convention", document.Title);

            var list = tab.Descendants().OfType<ListView>().Single();
            // Selecting the document starts the viewer. The selection is cleared afterwards, so
            // picking the same row again is a new selection.
            var printed = Phone.Output(() => list.SelectedItem = document);
            Assert.StartsWith("start android.intent.action.VIEW application/pdf content://", printed);
            Assert.Null(list.SelectedItem);
        }

        // Contacts are grouped by the exact country string: both EA files go into one EA list,
        // customs into its own, and a country missing from a file has no list of that kind.
        [Fact]
        public async Task ContactsGroupByCountryIntoEaAndCustoms()
        {
            Phone.Start();
            var vm = new ContactsViewModel();
            vm.Initialize();
            // Items may still be null right after Initialize, hence the wait.
            await Phone.Until(() => vm.Items != null);

            // ToDictionary throws on a repeated key, so four entries also show that each country
            // string forms exactly one group.
            var byCountry = vm.Items.ToDictionary(i => i.Country);
            Assert.Equal(4, byCountry.Count);
            // Belgium's EA list joins the contacts of both EA files, in this order.
            Assert.Equal(new[] { "Flemish waste agency", "Anne Peeters" }, byCountry["Belgium"].EaContacts.Select(c => c.Name));
            Assert.False(byCountry["Belgium"].HasCustoms);
            Assert.False(byCountry["Austria"].HasEa);
            Assert.True(byCountry["Austria"].HasCustoms);
            // Every contact in an EA list is flagged as EA and not as customs.
            Assert.All(vm.Items.SelectMany(i => i.EaContacts), c => Assert.True(c.IsEa && !c.IsCustoms));

            var belgium = byCountry["Belgium"].EaContacts[0];
            // MailExtraCommand opens the second e-mail address and WebsiteCommand opens the
            // website, each printing one line.
            Assert.Equal("open mailto:shipments@example.be\nopen https://www.example.be/\n",
                Phone.Output(() => { belgium.MailExtraCommand.Execute(null); belgium.WebsiteCommand.Execute(null); }));
            var germany = byCountry["Germany"].EaContacts.Single();
            // A contact with none of the optional fields reports all four Has flags as false.
            Assert.False(germany.HasEmail || germany.HasEmailExtra || germany.HasOrganization || germany.HasWebsite);
        }

        // A list keeps only the countries its selector accepts and shows them sorted by name;
        // without a selector it keeps them all.
        [Fact]
        public async Task CountryListSelectsThenSorts()
        {
            Phone.Start();
            var all = new CountryListViewModel();
            // Load without a selector keeps every row of the file.
            all.Load(Countries, CountryMap);
            var neither = new CountryListViewModel();
            // The selector joins the EFTA and OECD fields. Joining two nulls gives "", so only a
            // country in neither list passes, here Brazil.
            neither.Load(Countries, CountryMap, c => string.IsNullOrEmpty(c.EftaCountry + c.OecdCountry));
            // OriginalItems being set marks the end of loading; Items is then read as the sorted
            // list.
            await Phone.Until(() => all.OriginalItems != null && neither.OriginalItems != null);

            Assert.Equal(new[] { "Austria", "Brazil", "Iceland", "Japan", "Liechtenstein", "Norway", "Switzerland" },
                all.Items.Select(c => c.Name));
            Assert.Equal("Brazil", neither.Items.Single().Name);
        }

        // An empty query brings back the whole list; when the list is already whole it is left
        // as it is.
        [Fact]
        public async Task EmptyQueryRestoresTheWholeList()
        {
            Phone.Start();
            var documents = new DocumentViewModel();
            documents.Initialize();
            // Items[0] is read straight after Initialize with no wait, so the documents are
            // already loaded at that point.
            var conventions = documents.Items[0];
            var whole = conventions.Items;
            // An empty query on the whole list must leave Items as the very same object. The 200
            // ms delay gives any replacement time to happen before Assert.Same.
            conventions.Query = "";
            conventions.SearchCommand.Execute(null);
            await Task.Delay(200);
            Assert.Same(whole, conventions.Items);

            // "BASEL" narrows Conventions to one document; a null query then brings back all
            // three.
            conventions.Query = "BASEL";
            conventions.SearchCommand.Execute(null);
            await Phone.Until(() => conventions.Items.Count == 1);
            conventions.Query = null;
            conventions.SearchCommand.Execute(null);
            await Phone.Until(() => conventions.Items.Count == 3);

            var countries = new CountryViewModel();
            countries.Initialize();
            var oecd = countries.Items[0];
            await Phone.Until(() => oecd.OriginalItems != null);
            // InvokeSearch with "" brings back all five OECD countries, the same count the
            // countries tab shows.
            oecd.InvokeSearch("japan");
            await Phone.Until(() => oecd.Items.Count == 1);
            oecd.InvokeSearch("");
            await Phone.Until(() => oecd.Items.Count == 5);
        }
    }
}
