// Home, the guidance pages, the reader, the decision form, the image viewer and the menu, driven as
// a user would on the stand-in phone.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Converters;
using waste.chemicals.inspection.app.Helpers;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xunit;

namespace waste.chemicals.inspection.app.Tests
{
    public class GuidanceTests
    {
        static IEnumerable<T> All<T>(Element root) => root.Descendants().OfType<T>();

        /// <summary>
        /// An element counts as shown only if it and every VisualElement above it are visible. A
        /// non-visual element, or the null above the root, ends the climb as shown.
        /// </summary>
        static bool Shown(Element element) => !(element is VisualElement view) || view.IsVisible && Shown(view.Parent);

        /// <summary>
        /// Opens the waste guidance at its first category from Home and waits for its contents.
        /// </summary>
        static async Task<(NavigationPage nav, WasteFlowView flow)> OpenWasteGuidance()
        {
            var nav = (NavigationPage)Phone.Start().Detail;
            var home = (HomeView)nav.CurrentPage;
            // Home fills WasteItems after start. The cast right after Execute shows that the flow
            // page is already on top when the command returns.
            await Phone.Until(() => home.ViewModel.WasteItems != null);
            home.ViewModel.WasteItems[0].ActionCommand.Execute(null);
            var flow = (WasteFlowView)nav.CurrentPage;
            // Waits both for initialisation and for the first tab's first item to have its
            // children.
            await Phone.Until(() => flow.ViewModel.IsInitialized && flow.ViewModel.Items[0].Items.Count > 0);
            return (nav, flow);
        }

        static Accordion.SectionView OpenSection(Element page, string header)
        {
            // First throws when no section has that header. Children[0] is the header only while
            // the section is closed, because a closed section holds just its header.
            var section = All<Accordion.SectionView>(page).First(s => ((FlowItem)s.BindingContext).Header == header);
            Phone.Tap(section.Children[0]);
            return section;
        }

        [Fact]
        public async Task Home_topic_lists_its_categories_opens_the_chosen_one_and_closes_again()
        {
            var nav = (NavigationPage)Phone.Start().Detail;
            var home = (HomeView)nav.CurrentPage;
            await Phone.Until(() => home.ViewModel.PopsItems != null);
            var label = home.FindByName<CustomLabel>("WasteLabel");
            var list = home.FindByName<CustomListView>("WasteList");

            // Tapping the topic label shows its list of shortcuts; tapping it again after coming
            // back hides the list.
            Phone.Tap(label);
            Assert.True(list.IsVisible);
            Assert.Equal(new[] { "Is it waste?", "Classification of waste" }, ((IList<ShortCut>)list.ItemsSource).Select(s => s.Header));

            // Choosing the second shortcut opens the flow already on its Classification tab, and
            // the list's selection is cleared.
            list.SelectedItem = ((IList<ShortCut>)list.ItemsSource)[1];
            var flow = Assert.IsType<WasteFlowView>(nav.CurrentPage);
            Assert.Equal("Classification", flow.CurrentPage.Title);
            Assert.Null(list.SelectedItem);

            await nav.PopAsync();
            Phone.Tap(label);
            Assert.False(list.IsVisible);
        }

        [Fact]
        public async Task Guidance_tab_shows_contents_goes_to_an_id_and_opens_one_section_at_a_time()
        {
            var (_, flow) = await OpenWasteGuidance();
            Assert.Equal(new[] { "Waste?", "Classification" }, flow.Children.Select(c => c.Title));
            var tab = (DataFlowItemView)flow.CurrentPage;

            // Section text is HTML shown through HtmlLabel.
            Assert.Contains(All<HtmlLabel>(tab), l => l.Text.Contains("<b>wastes</b>"));
            // A tab can hold several carousels, but only one is visible.
            var carousel = All<CarouselViewControl>(tab).Single(c => c.IsVisible);
            Assert.Equal("Leaking drums", ((ImageItem)carousel.Content.BindingContext).Description);

            var picker = All<Picker>(tab).First(p => p.IsVisible);
            Assert.Equal(new[] { "Definition", "Indicators" }, picker.ItemsSource.Cast<string>());
            // The tab's Content is a ScrollView. Choosing a picker entry asks it to scroll to the
            // element bound to the Content with that id, which ScrollToRequested reports here.
            var scroll = (ScrollView)tab.Content;
            Element scrolledTo = null;
            scroll.ScrollToRequested += (s, e) => scrolledTo = e.Element;
            picker.SelectedIndex = 1;
            Assert.Equal("Indicators", ((Content)scrolledTo.BindingContext).Id);

            var first = OpenSection(tab, "Documents to check");
            var firstItem = (FlowItem)first.BindingContext;
            Assert.True(firstItem.IsExpanded);
            Assert.Contains(All<Label>(first), l => l.Text == "Basel Convention");
            // Opening a nested item and then its sibling closes the first one, so one section per
            // level is open at a time.
            var item = OpenSection(first, "Notification document");
            Assert.True(((FlowItem)item.BindingContext).IsExpanded);
            OpenSection(first, "Movement document");
            Assert.False(((FlowItem)item.BindingContext).IsExpanded);
            // An item with documents and no contents still lists its documents.
            var forms = OpenSection(first, "Annex forms");
            // Shown checks the whole chain of parents, so the document label has to be really
            // visible and not just present in the tree.
            Assert.Contains(All<Label>(forms), l => l.Text == "Inspection manual" && Shown(l));

            // Opening another top-level section closes "Documents to check".
            OpenSection(tab, "Physical inspection");
            Assert.False(firstItem.IsExpanded);
        }

        [Fact]
        public async Task Reader_shows_a_section_and_keeps_the_chosen_font_size()
        {
            var (_, flow) = await OpenWasteGuidance();
            var section = OpenSection(flow.CurrentPage, "Documents to check");
            // The reader icon is the CustomImage whose Tag is the section's FlowItem.
            var look = All<CustomImage>(section).First(i => i.Tag is FlowItem);
            // Settings.FontSize is checked right after the choice and is reset to Default in
            // finally, so the chosen size does not reach later tests.
            try
            {
                Phone.Tap(look);
                var eye = (EyeView)Phone.Modal;
                Assert.Equal("Documents to check", eye.Title);
                Assert.Contains(All<Label>(eye), l => l.Text == "Basel Convention");

                // The action sheet's answer is set before the Font size click that brings the
                // sheet up.
                Phone.AnswerActionSheet("Large");
                Phone.Click(eye, "Font size");
                await Phone.Until(() => eye.ViewModel.FontSize == "Large");
                Assert.Equal("Large", Settings.FontSize);

                Phone.Click(eye, "Close");
                Assert.Empty(flow.Navigation.ModalStack);

                // Reopening the reader starts at the saved size.
                Phone.Tap(look);
                Assert.Equal("Large", ((EyeView)Phone.Modal).ViewModel.FontSize);
            }
            finally
            {
                Settings.FontSize = "Default";
            }
        }

        [Fact]
        public async Task Form_leads_from_question_to_question_to_an_answer_and_back()
        {
            var (_, flow) = await OpenWasteGuidance();
            var formButton = All<Button>(flow.CurrentPage).First(b => b.IsVisible && b.Text == "Is the shipment waste?");
            ((IButtonController)formButton).SendClicked();
            var form = (FormView)Phone.Modal;
            var questions = form.ViewModel.Questions;
            // At first only the first question is visible.
            Assert.Equal(new[] { true, false }, questions.Select(q => q.IsVisible));

            void Choose(int question, string option) =>
                ((IButtonController)All<Button>(form).First(b => b.BindingContext is QuestionOptionViewModel o
                    && o.Id == question && o.Data.Text == option)).SendClicked();

            // "No" to question 1 shows question 2, and "No" there gives a final answer. Switching
            // question 1 to "Yes" hides question 2 and shows an answer with a link and one
            // document.
            Choose(1, "No");
            Assert.True(questions[1].IsVisible);
            Choose(2, "No");
            Assert.Equal("The material is likely not waste.", questions.Last(q => q.IsVisible).Answer);

            Choose(1, "Yes");
            Assert.False(questions[1].IsVisible);
            var answer = questions.Single(q => q.IsVisible && q.IsAnswer);
            Assert.Equal("<p><a href='http://www.basel.int'>Basel Convention</a></p>", answer.Link);
            Assert.Equal("basel_convention.pdf", answer.Documents.Single().Id);
            // IsSelected is a bool? for each option: after the switch, "Yes" is true and "No" is
            // false.
            Assert.Equal(new bool?[] { true, false }, questions[0].Options.Select(o => o.IsSelected));
        }

        [Fact]
        public async Task Image_viewer_opens_at_the_tapped_image_and_follows_the_carousel()
        {
            var (_, flow) = await OpenWasteGuidance();
            var carousel = All<CarouselViewControl>(flow.CurrentPage).Single(c => c.IsVisible);
            // Position 1 shows the second image, so the viewer opens on "Used tyres". Moving the
            // viewer's own carousel back to 0 changes its title with it.
            carousel.Position = 1;
            Phone.Tap(All<CustomImage>(carousel).Single(), 2);

            var viewer = (ImageView)Phone.Modal;
            Assert.Equal("Used tyres", viewer.Title);
            viewer.FindByName<CarouselViewControl>("CarouselControl").Position = 0;
            Assert.Equal("Leaking drums", viewer.Title);

            Phone.Click(viewer, "Close");
            Assert.Empty(flow.Navigation.ModalStack);
        }

        [Fact]
        public void Menu_opens_the_chosen_page_in_the_detail_and_closes()
        {
            var root = Phone.Start();
            var menu = ((NavigationView)root.Master).ListView;
            // Separator entries are dropped before the titles are compared.
            var entries = ((IList<Models.MenuItem>)menu.ItemsSource).Where(m => !m.IsSeperator).Select(m => m.Title).ToList();
            Assert.Equal("Home", entries[0]);
            Assert.Contains("Chemicals", entries);

            // The flyout is opened first so the test can see that choosing an entry closes it.
            root.IsPresented = true;
            Phone.OpenFromMenu<ChemicalsFlowView>(root, "Chemicals");
            Assert.False(root.IsPresented);
        }

        [Fact]
        public void Flow_content_ids_leave_out_contents_without_an_id()
        {
            // ContentIds keeps only the contents that have an Id: of a body-only content and "b",
            // only "b".
            var flow = new FlowViewModel { Contents = new List<Content> { new Content { Body = "a" }, new Content { Id = "b" } } };
            Assert.Equal(new[] { "b" }, flow.ContentIds);

            // A content without an id still counts as content but yields no ids, so HasContent and
            // HasContentIds differ.
            flow.Contents = new List<Content> { new Content { Body = "a" } };
            Assert.True(flow.HasContent);
            Assert.False(flow.HasContentIds);
        }

        [Fact]
        public void Converters_the_pages_use()
        {
            var font = new FontToFontSizeConverter();
            // The parameter "16" is the base size: "Default" gives 16, "Small" 12 and "Extra
            // large" 24.
            Assert.Equal(16d, font.Convert("Default", null, "16", null));
            Assert.Equal(12d, font.Convert("Small", null, "16", null));
            Assert.Equal(24d, font.Convert("Extra large", null, "16", null));

            var selected = new SelectedToColorConverter();
            // The parameter lists three colours separated by semicolons: null picks the first,
            // false the second and true the third.
            Assert.Equal(Color.Red, selected.Convert(null, null, "Red;Green;Blue", null));
            Assert.Equal(Color.Green, selected.Convert(false, null, "Red;Green;Blue", null));
            Assert.Equal(Color.Blue, selected.Convert(true, null, "Red;Green;Blue", null));

            // The doc type and colour name fill the image file name; null for both gives pdf and
            // black.
            Assert.Equal("doc_pdf_white.png", new DocTypeToImageConverter().Convert("pdf", null, "white", null));
            Assert.Equal("doc_pdf_black.png", new DocTypeToImageConverter().Convert(null, null, null, null));
            // A count of 0 converts to true.
            Assert.Equal(true, new CountToBoolConverter().Convert(0, null, null, null));
        }
    }
}
