// The chemicals, HS codes, POPs and hazard characteristics lists, opened from the menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CsvHelper;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xunit;

namespace waste.chemicals.inspection.app.Tests
{
    public class ListsTests
    {
        /// <summary>
        /// Takes the first ListView on the page, so for tabbed pages the tests pass the tab, as
        /// page.Children[n], to reach the right list.
        /// </summary>
        static ListView List(Element page) => page.Descendants().OfType<ListView>().First();

        /// <summary>
        /// Goes through ITemplatedItemsView so the row's view is built from the item template at
        /// that index, with no renderer needed.
        /// </summary>
        static View Row(ListView list, int index) =>
            ((ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[index]).View;

        // The marks a row shows: for each flag the one visible checkbox image.
        static string[] Marks(View row) => row.Descendants().OfType<Image>()
            .Where(i => i.IsVisible).Select(i => ((FileImageSource)i.Source).File.Replace("checkbox_", "").Replace(".png", "")).ToArray();

        /// <summary>
        /// Gives every label's text, hidden ones included.
        /// </summary>
        static string[] Texts(Element page) => page.Descendants().OfType<Label>().Select(l => l.Text).ToArray();

        static string[] Names<T>(IEnumerable<T> items, Func<T, string> name) => items.Select(name).ToArray();

        // Runs the view model's search as the page does after a pause in typing, and waits for it.
        static async Task Search(ISearchable vm, string query)
        {
            // The search relies on the view model also being a BaseViewModel, whose IsBusy going
            // back to false marks the end of the search.
            var model = (BaseViewModel)vm;
            // Continuations run asynchronously so the awaiting test does not resume inside the
            // PropertyChanged handler while the view model is still raising it.
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            PropertyChangedEventHandler idle = (s, e) =>
            {
                // Only an IsBusy change that leaves it false completes the wait; TrySetResult
                // ignores any later ones.
                if (e.PropertyName == nameof(model.IsBusy) && !model.IsBusy) done.TrySetResult(true);
            };
            // Subscribes before running the command so a search that finishes at once is not
            // missed.
            model.PropertyChanged += idle;
            vm.Query = query;
            vm.SearchCommand.Execute(null);
            // Throws TimeoutException if IsBusy has not returned to false within five seconds.
            await done.Task.WaitAsync(TimeSpan.FromSeconds(5));
            // Removed so this handler does not react to later searches on the same view model.
            model.PropertyChanged -= idle;
        }

        [Fact]
        public async Task ChemicalsListShowsMarksAndNarrowsAsTheUserTypes()
        {
            var page = Phone.OpenFromMenu<ChemicalsListView>(Phone.Start(), "Chemicals list");
            var vm = page.ViewModel;
            await Phone.Until(() => vm.IsInitialized);
            var list = List(page);
            // The list loads all six chemicals before any search.
            Assert.Equal(6, ((ICollection)list.ItemsSource).Count);
            // One mark per flag, in the row's order; row 3 reads true, false, true.
            Assert.Equal(new[] { "true", "false", "true" }, Marks(Row(list, 3))); // Methyl-parathion
            Assert.Equal(new[] { "false", "true", "false" }, Marks(Row(list, 1))); // Asbestos

            Phone.Click(page, "Search");
            var bar = page.Descendants().OfType<SearchBar>().Single();
            Assert.True(bar.IsVisible);
            // Setting the bar's text starts the search, so the test polls the items instead of
            // running the command itself.
            bar.Text = "PARATH";
            await Phone.Until(() => vm.Items.Count == 1);
            Assert.Equal("Methyl-parathion", vm.Items[0].Name);
            // Clearing the text brings all six back.
            bar.Text = "";
            await Phone.Until(() => vm.Items.Count == 6);

            // With the search bar shown, Back is consumed: it hides the bar and leaves the page on
            // top of the stack.
            Assert.True(page.SendBackButtonPressed());
            Assert.False(bar.IsVisible);
            Assert.Same(page, page.Navigation.NavigationStack.Last());
        }

        [Fact]
        public async Task HsCodesOpenAnEntryWithAllItsFields()
        {
            var page = Phone.OpenFromMenu<HsCodesListView>(Phone.Start(), "HS codes");
            await Phone.Until(() => page.ViewModel.IsInitialized);
            var list = List(page);
            // Selecting an item opens its entry as a modal and clears the selection.
            list.SelectedItem = page.ViewModel.Items[1];
            await Phone.Until(() => page.Navigation.ModalStack.Count == 1);
            Assert.Null(list.SelectedItem);

            var eye = Assert.IsType<HsCodesEyeView>(Phone.Modal);
            Assert.Equal("Asbestos: Crocidolite", eye.Title);
            var texts = Texts(eye);
            // A cell with several HS codes shows them one per line, and an empty field shows "-".
            foreach (var field in new[] { "2524.10", "6811.40\n6812.80", "12001-28-4", "Fibres and articles containing them", "-" })
                Assert.Contains(field, texts);

            var name = eye.Descendants().OfType<Label>().First(l => l.Text == "Asbestos: Crocidolite");
            // The answer must be registered before the click, because the click is what shows the
            // action sheet.
            Phone.AnswerActionSheet("Large");
            Phone.Click(eye, "Font size");
            // Large gives a font size of 20 and Default gives 16.
            await Phone.Until(() => name.FontSize == 20);
            Phone.AnswerActionSheet("Default");
            Phone.Click(eye, "Font size");
            await Phone.Until(() => name.FontSize == 16);

            Phone.Click(eye, "Close");
            await Phone.Until(() => page.Navigation.ModalStack.Count == 0);
        }

        [Fact]
        public async Task PopsListShowsMarksAndAnnexAndSearchesByName()
        {
            var page = Phone.OpenFromMenu<PopsListView>(Phone.Start(), "POPs list");
            var vm = page.ViewModel;
            await Phone.Until(() => vm.IsInitialized);
            // Row 3 has the marks false, true, true and its annexes joined by "; ".
            var row = Row(List(page), 3);
            Assert.Equal(new[] { "false", "true", "true" }, Marks(row));
            Assert.Contains("Annex A; Annex C", Texts(row));

            Phone.Click(page, "Search");
            page.Descendants().OfType<SearchBar>().Single().Text = "dioxin";
            await Phone.Until(() => vm.Items.Count == 1);
            Assert.Equal("Polychlorinated dibenzo-p-dioxins (PCDD)", vm.Items[0].Name);
        }

        [Fact]
        public async Task CharacteristicsOpenFromListAndSymbolsAndShowTheLabelTapped()
        {
            var page = Phone.OpenFromMenu<CharacteristicsView>(Phone.Start(), "Hazard characteristics");
            await Phone.Until(() => page.ViewModel.IsInitialized);
            // A tabbed page of four lists; index 0 is UN class and index 3 is Symbols.
            Assert.Equal(new[] { "UN class", "Basel code", "Hazard characteristics", "Symbols" }, page.Children.Select(c => c.Title));

            // Selecting the first symbol opens a modal titled with that symbol's name.
            List(page.Children[3]).SelectedItem = page.ViewModel.Images[0];
            await Phone.Until(() => page.Navigation.ModalStack.Count == 1);
            Assert.Equal("Explosive", Phone.Modal.Title);
            Phone.Click(Phone.Modal, "Close");
            await Phone.Until(() => page.Navigation.ModalStack.Count == 0);

            List(page.Children[0]).SelectedItem = page.ViewModel.Items[4];
            await Phone.Until(() => page.Navigation.ModalStack.Count == 1);
            var eye = Assert.IsType<CharacteristicEyeView>(Phone.Modal);
            var texts = Texts(eye);
            Assert.Contains("H12", texts);
            Assert.Contains(texts, t => t.StartsWith("Substances or wastes which, if released"));
            // The IMDG block is found by its "IMDG:" label and is shown for this characteristic.
            var imdg = eye.Descendants().OfType<StackLayout>().Single(s => s.Children.OfType<Label>().Any(l => l.Text == "IMDG:"));
            Assert.True(imdg.IsVisible);

            // Moving the carousel to position 1 makes its content the second label's image.
            var carousel = imdg.Children.OfType<CarouselView.FormsPlugin.Abstractions.CarouselViewControl>().Single();
            carousel.Position = 1;
            var label = (CustomImage)carousel.Content;
            ((TapGestureRecognizer)label.GestureRecognizers[1]).SendTapped(label);
            await Phone.Until(() => page.Navigation.ModalStack.Count == 2);
            var viewer = Assert.IsType<ImageView>(Phone.Modal);
            Assert.Equal("Ecotoxic", viewer.Title);
            var shown = viewer.Descendants().OfType<FFImageLoading.Forms.CachedImage>().Single();
            Assert.Equal("imdg_marine_pollutant.png", ((FileImageSource)shown.Source).File);
        }

        [Fact]
        public async Task CharacteristicWithoutImdgLabelsHidesThemAndDoesNotStopSymbolsAfterIt()
        {
            var page = Phone.OpenFromMenu<CharacteristicsView>(Phone.Start(), "Hazard characteristics");
            await Phone.Until(() => page.ViewModel.IsInitialized);
            // Children[1] is the Basel code tab; Corrosives has no IMDG labels, so that block is
            // hidden.
            List(page.Children[1]).SelectedItem = page.ViewModel.Items.Single(i => i.Characteristic == "Corrosives");
            await Phone.Until(() => page.Navigation.ModalStack.Count == 1);
            var eye = Phone.Modal;
            Assert.False(eye.Descendants().OfType<StackLayout>().Single(s => s.Children.OfType<Label>().Any(l => l.Text == "IMDG:")).IsVisible);
            Phone.Click(eye, "Close");
            await Phone.Until(() => page.Navigation.ModalStack.Count == 0);

            // After that entry closes, the last symbol still opens its own modal.
            List(page.Children[3]).SelectedItem = page.ViewModel.Images.Last();
            await Phone.Until(() => page.Navigation.ModalStack.Count == 1);
            Assert.Equal("Ecotoxic", Phone.Modal.Title);
        }

        [Theory]
        [InlineData("78-00-2", "Tetraethyl lead")]
        [InlineData("137-26-8", "Dustable powder formulations containing benomyl, carbofuran and thiram")]
        public async Task ChemicalsSearchMatchesCasNumbers(string query, string name)
        {
            // Starts the app first so the view model can load its data outside any page.
            Phone.Start();
            var vm = new ChemicalsListViewModel();
            // Load starts the reading; IsInitialized turns true once the items are in.
            vm.Load();
            await Phone.Until(() => vm.IsInitialized);
            // A CAS number alone narrows the list to one chemical.
            await Search(vm, query);
            Assert.Equal(new[] { name }, Names(vm.Items, c => c.Name));
        }

        [Theory]
        [InlineData("CROCIDOLITE", "Asbestos: Crocidolite")]
        [InlineData("1983-10-4", "Tributyltin compounds")]
        [InlineData("2920.11", "Methyl-parathion")]
        [InlineData("3811.11", "Tetraethyl lead")]
        [InlineData("fibres", "Asbestos: Crocidolite")]
        [InlineData("anti-knock", "Tetraethyl lead")]
        public async Task HsCodesSearchMatchesEveryColumn(string query, string name)
        {
            Phone.Start();
            var vm = new HsCodesListViewModel();
            vm.Load();
            await Phone.Until(() => vm.IsInitialized);
            await Search(vm, query);
            Assert.Equal(new[] { name }, Names(vm.Items, c => c.Name));
        }

        [Fact]
        public async Task PopsEmptyQueryBringsBackTheWholeListOnce()
        {
            Phone.Start();
            var vm = new PopsListViewModel();
            vm.Load();
            await Phone.Until(() => vm.IsInitialized);
            // "poly" leaves two entries.
            await Search(vm, "poly");
            Assert.Equal(2, vm.Items.Count);
            await Search(vm, "");
            // An empty query restores the original items in their order.
            Assert.Equal(Names(vm.OriginalItems, p => p.Name), Names(vm.Items, p => p.Name));
            var full = vm.Items;
            await Search(vm, "");
            // A second empty query leaves the same collection in place instead of building a new
            // one.
            Assert.Same(full, vm.Items);
        }

        [Fact]
        public void PopsListClassMapCountsAnyTextAsTrueAndOnlyAnEmptyCellAsFalse()
        {
            // Looks the class map up by its full name in the app's assembly and registers it by
            // its Type.
            var map = typeof(PopsListItem).Assembly.GetType("waste.chemicals.inspection.app.Mappings.PopsListClassMap");
            // "no" and "x" are both text, so both read as true; only the empty cell reads as
            // false.
            using (var csv = new CsvReader(new StringReader("Name,P,I,U,Annex\nMirex,no,,x,Annex A\n"), CultureInfo.InvariantCulture))
            {
                csv.Configuration.RegisterClassMap(map);
                var pop = csv.GetRecords<PopsListItem>().Single();
                Assert.Equal(("Mirex", true, false, true, "Annex A"),
                    (pop.Name, pop.IsPesticide, pop.IsIndustrialChemical, pop.IsUnintentionalProduction, pop.Annex));
            }
        }
    }
}
