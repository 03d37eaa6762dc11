/*
 * Drives the waste lists, treatment codes, waste stream library, About page and menu as a user
 * would, plus direct checks of search, grouping and formatting. The UI tests start the app with
 * Phone.Start, open a page from the menu and wait with Phone.Until for accordion sections or list
 * items that load in the background. They then tap, click toolbar items and compare the visible
 * label texts. The other tests build view models or read embedded resources directly. Font size
 * and menu selection outlive a single page, so tests reset or check them in a set order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Mappings;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xunit;

namespace waste.chemicals.inspection.app.Tests
{
    public class WasteListsTests
    {
        /// <summary>
        /// Pages opened from the menu sit in a NavigationPage in the root's detail.
        /// </summary>
        static NavigationPage Detail(RootPage root) => (NavigationPage)root.Detail;

        // Opens an accordion section by tapping its header; gives the section's content.
        static View Open(Accordion.SectionView section)
        {
            // Tapping the header toggles the section; the section's first child is read after the
            // tap has run.
            Phone.Tap(section.Children[0]);
            return section.Children[0];
        }

        /// <summary>
        /// Only visible labels count, so fields a record lacks drop out of the compared texts.
        /// </summary>
        static IList<string> Texts(Element view) =>
            view.Descendants().OfType<Label>().Where(l => l.IsVisible).Select(l => l.Text).ToList();

        static async Task<IList<Accordion.SectionView>> Sections(Element page, int count)
        {
            var accordion = page.Descendants().OfType<Accordion>().Single();
            // Sections are added once loading ends, so this waits until the accordion holds the
            // expected count.
            await Phone.Until(() => accordion.Children.Count == count);
            return accordion.Children.Cast<Accordion.SectionView>().ToList();
        }

        // The lists page shows each list; a chosen list opens titled with its id, its header
        // text and entries; the search narrows them; an entry and the header open their details.
        [Fact]
        public async Task WasteListsOpenWithHeaderEntriesSearchAndDetails()
        {
            var root = Phone.Start();
            var lists = Phone.OpenFromMenu<WasteListsView>(root, "Waste lists");
            var listView = lists.Descendants().OfType<ListView>().Single();
            await Phone.Until(() => listView.ItemsSource != null);
            var all = ((IEnumerable<WasteList>)listView.ItemsSource).ToList();
            // The three lists in this order, each named by its id.
            Assert.Equal(new[] { "Basel Annex VIII", "Basel Annex IX", "WSR Annex IV" }, all.Select(l => l.Id));

            listView.SelectedItem = all[0];
            await Phone.Until(() => Detail(root).CurrentPage is WasteListView);
            var page = (WasteListView)Detail(root).CurrentPage;
            Assert.Equal("Basel Annex VIII", page.Title);
            var entries = page.Descendants().OfType<ListView>().Single();
            // Items stays null until the list's file is read, so the wait has to tolerate null.
            await Phone.Until(() => page.ViewModel.Items?.Count == 3);
            // The entries list is bound to the view model's own collection.
            Assert.Same(page.ViewModel.Items, entries.ItemsSource);

            // The header sits in the entries list's header.
            var header = Open((await Sections(page.FindByName<Grid>("HeaderGrid"), 1))[0]);
            var text = header.Descendants().OfType<HtmlLabel>().Single().Text;
            Assert.StartsWith("<p>List A: wastes characterized as hazardous", text);
            // The image in the header opens a modal with the same HTML, titled with the list's id.
            Phone.Tap(header.Descendants().OfType<CustomImage>().Single());
            var headerLook = Assert.IsType<WasteListHeaderLookView>(Phone.Modal);
            Assert.Equal("Basel Annex VIII", headerLook.Title);
            Assert.Equal(text, headerLook.Descendants().OfType<HtmlLabel>().Single().Text);
            Phone.Click(headerLook, "Close");
            // Close removes the modal at once, so no wait is needed here.
            Assert.Empty(root.Navigation.ModalStack);

            Phone.Click(page, "Search");
            var search = page.Descendants().OfType<SearchBar>().Single();
            Assert.True(search.IsVisible);
            // The search ignores case: "BIOCIDES" finds only A4030.
            search.Text = "BIOCIDES";
            await Phone.Until(() => page.ViewModel.Items.Count == 1);
            var entry = page.ViewModel.Items.Single();
            Assert.Equal("A4030", entry.WasteCode);

            entries.SelectedItem = entry;
            // Selecting an entry shows its modal right away.
            var look = Assert.IsType<WasteListLookView>(Phone.Modal);
            Assert.Equal("A4030", look.Title);
            // Empty custom codes and footnote show "-"; the labels come in this order.
            Assert.Equal(new[] { "Waste code:", "A4030", "Custom codes:", "-", "Description:", entry.Description,
                "Footnote:", "-", "Source:", "Basel Convention Annex VIII" }, Texts(look));
            Assert.Null(entries.SelectedItem);

            // A list without header text shows no header.
            Phone.Click(look, "Close");
            // Going back to the lists page, the third list, which has no header text, keeps
            // HeaderGrid hidden.
            await Detail(root).PopAsync();
            listView.SelectedItem = all[2];
            var plain = (WasteListView)Detail(root).CurrentPage;
            Assert.False(plain.FindByName<Grid>("HeaderGrid").IsVisible);
        }

        // A Basel and a WSR tab, each an accordion of code groups whose codes show with
        // their operations.
        [Fact]
        public async Task TreatmentCodesOpenByGroupInBaselAndWsrTabs()
        {
            var root = Phone.Start();
            var page = Phone.OpenFromMenu<WasteTreatmentView>(root, "Waste treatment codes");
            // One tab per code source, Basel then WSR.
            Assert.Equal(new[] { "Basel", "WSR" }, page.Children.Select(t => t.Title));

            var wsr = await Sections(page.Children[1], 2);
            // Before opening, each section shows only its group name.
            Assert.Equal(new[] { "Disposal operations", "Recovery operations" }, wsr.Select(s => Texts(s).Single()));
            // An opened group shows each code followed by its operation.
            Assert.Equal(new[] { "R1", "Use principally as a fuel or other means to generate energy",
                "R4", "Recycling/reclamation of metals and metal compounds" }, Texts(Open(wsr[1])));
            var basel = await Sections(page.Children[0], 2);
            Assert.Equal(new[] { "D1", "Deposit into or onto land (e.g. landfill, etc.)", "D10", "Incineration on land" },
                Texts(Open(basel[0])));
        }

        // Each stream shows its images, codes and note where it has them; the look icon
        // opens its detail with the reader's font sizes; a double tap opens the image viewer at
        // the tapped image.
        [Fact]
        public async Task WasteStreamLibraryShowsStreamsDetailAndImages()
        {
            var root = Phone.Start();
            var page = Phone.OpenFromMenu<WasteStreamLibraryView>(root, "Waste stream library");
            // Two streams, in the file's order.
            var sections = await Sections(page, 2);
            Assert.Equal(new[] { "Lead-acid batteries", "Antifreeze fluids" }, sections.Select(s => Texts(s).Single()));

            var batteries = Open(sections[0]);
            // Batteries have no OECD code, so that label is hidden; its two EWC codes show one per
            // line.
            Assert.Equal(new[] { "Spent car batteries, whole or crushed.", "Basel code:", "A1160",
                "EWC code:", "16 06 01*\n20 01 33*", "Note:", "Batteries that leak acid must travel in acid-proof containers." },
                Texts(batteries));
            var carousel = batteries.Descendants().OfType<CarouselViewControl>().Single();
            carousel.Position = 1;
            // A double tap on the image at position 1 opens the viewer with ImageIndex 1 and the
            // stream's full image list.
            Phone.Tap(carousel.Content, 2);
            Assert.IsType<ImageView>(Phone.Modal);
            Assert.Equal(1, ImageView.ImageIndex);
            Assert.Equal(new[] { "lead_acid_batteries_1.png", "lead_acid_batteries_2.png" }, ImageView.Images.Select(i => i.Source));
            await root.Navigation.PopModalAsync();

            var antifreeze = Open(sections[1]);
            Assert.Equal(new[] { "OECD code:", "AC080", "EWC code:", "16 01 14*" }, Texts(antifreeze));
            // Antifreeze has no images, so the carousel has no content.
            Assert.Null(antifreeze.Descendants().OfType<CarouselViewControl>().Single().Content);

            // The first CustomImage in the section is the look icon.
            Phone.Tap(antifreeze.Descendants().OfType<CustomImage>().First());
            var eye = Assert.IsType<WasteStreamLibraryEyeView>(Phone.Modal);
            Assert.Equal("Antifreeze fluids", eye.Title);
            Assert.Equal(new[] { "OECD code:", "AC080", "EWC code:", "16 01 14*" }, Texts(eye));
            var code = eye.Descendants().OfType<Label>().Single(l => l.Text == "AC080");
            // Starts from Default so the baseline size does not depend on what an earlier test
            // left.
            Phone.AnswerActionSheet("Default");
            Phone.Click(eye, "Font size");
            var normal = code.FontSize;
            Phone.AnswerActionSheet("Extra large");
            Phone.Click(eye, "Font size");
            await Phone.Until(() => code.FontSize > normal);
            // A new EyeViewModel reads "Extra large", so the choice is kept beyond one page.
            Assert.Equal("Extra large", new EyeViewModel().FontSize);
            // Reset to Default so later tests start from the default size.
            Phone.AnswerActionSheet("Default");
            Phone.Click(eye, "Font size");
        }

        // About shows the version of the app and its links.
        [Fact]
        public async Task AboutShowsVersionAndLinks()
        {
            var root = Phone.Start();
            var page = Phone.OpenFromMenu<AboutView>(root, "About");
            Assert.Contains("1.0.0", Texts(page));
            var links = page.Descendants().OfType<HtmlLabel>().Select(l => l.Text).ToList();
            // Six link labels, each holding an anchor.
            Assert.Equal(6, links.Count);
            Assert.Contains("<p><a href='http://www.belravel.org'>www.belravel.org</a></p>", links);
            Assert.All(links, l => Assert.Contains("<a href=", l));
        }

        // Every page of the app has a menu entry that opens it, and the menu highlights
        // the page shown, none for a page it has no entry for.
        [Fact]
        public async Task MenuOpensEveryPageAndHighlightsTheOneShown()
        {
            var root = Phone.Start();
            var menu = (NavigationView)root.Master;
            // Entries without a TargetType open no page and are left out.
            var entries = menu.ViewModel.MenuItems.Where(m => m.TargetType != null).ToList();
            Assert.Equal("About", menu.ViewModel.MenuItems.Last().Title);
            var pages = new[] { "AboutView", "CharacteristicsView", "ChemicalsListView", "CountryView", "DocumentView",
                "HsCodesListView", "PopsListView", "WasteListsView", "WasteStreamLibraryView", "WasteTreatmentView" };
            // Every listed page type must have a menu entry.
            Assert.Empty(pages.Except(entries.Select(m => m.TargetType.Name)));

            // Each entry chosen shows its page type in the detail and becomes the menu's
            // selection.
            foreach (var entry in entries.Skip(1))
            {
                menu.ListView.SelectedItem = entry;
                await Phone.Until(() => Detail(root).CurrentPage.GetType() == entry.TargetType);
                Assert.Same(entry, menu.ViewModel.SelectedItem);
            }

            var lists = Phone.OpenFromMenu<WasteListsView>(root, "Waste lists");
            var listView = lists.Descendants().OfType<ListView>().Single();
            await Phone.Until(() => listView.ItemsSource != null);
            listView.SelectedItem = ((IEnumerable<WasteList>)listView.ItemsSource).First();
            // A list page has no menu entry, so nothing is highlighted; going back highlights
            // "Waste lists" again.
            Assert.Null(menu.ViewModel.SelectedItem);
            await Detail(root).PopAsync();
            Assert.Equal("Waste lists", menu.ViewModel.SelectedItem.Title);
        }

        // The search matches the waste code, the custom codes or the description, in any case;
        // an empty query brings the whole list back.
        [Fact]
        public async Task WasteListSearchMatchesCodesAndDescription()
        {
            Phone.Start();
            // The view model reads the CSV named in its WasteList without any page.
            var vm = new WasteListViewModel { Data = new WasteList { File = "basel_annex_viii.csv" } };
            vm.Load();
            await Phone.Until(() => vm.OriginalItems != null);

            async Task<IEnumerable<string>> Search(string query)
            {
                var before = vm.Items;
                vm.Query = query;
                vm.SearchCommand.Execute(null);
                // Waits until Items is replaced by a new collection, so every search here has to
                // produce a new one or the wait times out.
                await Phone.Until(() => vm.Items != before);
                return vm.Items.Select(i => i.WasteCode);
            }

            Assert.Equal(new[] { "A1180" }, await Search("a1180"));
            // "EX 2620" matches A1010 through its custom codes.
            Assert.Equal(new[] { "A1010" }, await Search("EX 2620"));
            Assert.Equal(new[] { "A4030" }, await Search("Biocides"));
            // B1010 is on another list, so nothing matches.
            Assert.Empty(await Search("B1010"));
            Assert.Equal(3, (await Search("")).Count());
        }

        // Treatment codes are grouped by their first letter, D as disposal and R as recovery,
        // each group keeping the file's order.
        [Fact]
        public async Task TreatmentCodesGroupByFirstLetter()
        {
            Phone.Start();
            var vm = new WasteTreatmentViewModel();
            vm.Load();
            await Phone.Until(() => vm.IsInitialized);

            // Flattens the groups to "Name: codes" joined by " | " so a single string shows both
            // grouping and order.
            string Groups(IList<TreatmentGroupViewModel> groups) =>
                string.Join(" | ", groups.Select(g => g.Name + ": " + string.Join(" ", g.Items.Select(i => i.Code))));
            Assert.Equal("Disposal operations: D1 D10 | Recovery operations: R1 R4", Groups(vm.BaselItems));
            // The WSR file adds D15 to the disposal group.
            Assert.Equal("Disposal operations: D1 D10 D15 | Recovery operations: R1 R4", Groups(vm.WsrItems));
        }

        // A cell's ";"-separated codes show one per line and an empty cell shows "-"; a stream's
        // codes show one per line too, and a stream without some has them hidden.
        [Fact]
        public void AsStringFormatting()
        {
            // Reads the embedded CSV by its resource name through WasteClassMap.
            var items = AppService.GetRecords<WasteListItem>(
                "waste.chemicals.inspection.app.Data.Waste.basel_annex_viii.csv", typeof(WasteClassMap)).ToList();
            // ";"-separated codes come out one per line, and an empty cell gives "-".
            Assert.Equal(new[] { "ex 2620\nex 8112", "ex 8548 10", "-" }, items.Select(i => i.CustomCodesAsString));
            Assert.Equal(new[] { "-", "Note the related entry on list B (B1110).", "-" }, items.Select(i => i.FootNoteAsString));

            // Deserializes the embedded stream library XML into a list of streams.
            var streams = AppService.GetResourceData<List<WasteStreamItem>>(
                "waste.chemicals.inspection.app.Data.Waste.waste_stream_library.xml");
            Assert.Equal("16 06 01*\n20 01 33*", streams[0].EuropeanWasteCodesAsString);
            // The first stream has Basel codes, a note and a description; the second lacks at
            // least one of them.
            Assert.Equal(new[] { true, false }, streams.Select(s => s.HasBaselCodes && s.HasNote && s.HasDescription));
            // Missing Basel codes give null rather than "-", which hides them.
            Assert.Null(streams[1].BaselCodesAsString);
        }
    }
}
