/*
 * Parses HTML with Android's Html.FromHtml in legacy mode and HtmlTagHandler, then checks the
 * resulting text and spans. It covers ordered list numbering, indentation of nested lists, the
 * spans that code, center and strike leave, empty elements, and
 * HtmlLabelRenderer.TrimTrailingWhitespace. Read builds the text, Spans filters it by span kind,
 * and ByLine finds a span by the line it starts on.
 */
using System.Linq;
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using waste.chemicals.inspection.app.Droid.Controls;
using Xunit;

namespace waste.chemicals.inspection.app.Tests
{
    public class HtmlTagHandlerTests
    {
        /// <summary>
        /// The cast holds only if FromHtml gives a SpannableStringBuilder; the tests read span
        /// positions from it and pass it to the trimming.
        /// </summary>
        static SpannableStringBuilder Read(string html) =>
            (SpannableStringBuilder)Html.FromHtml(html, FromHtmlOptions.ModeLegacy, null, new HtmlTagHandler());

        /// <summary>
        /// Class.FromType maps the C# type to its Java class so GetSpans filters by kind; with
        /// Object it matches every span.
        /// </summary>
        static T[] Spans<T>(SpannableStringBuilder text) where T : Object =>
            text.GetSpans(0, text.Length(), Class.FromType(typeof(T))).Cast<T>().ToArray();

        [Fact]
        public void EachOrderedListNumbersItsOwnItems()
        {
            // Each ol counts on its own: a is 1, b is 1 and c is 2 in the inner list, the outer
            // list goes on to d as 2, and the new list starts e at 1.
            var text = Read("<ol><li>a<ol><li>b</li><li>c</li></ol></li><li>d</li></ol><ol><li>e</li></ol>");

            Assert.Equal("1. a\n1. b\n2. c\n2. d\n1. e\n", text.ToString());
        }

        /// <summary>
        /// The value of each span of the kind, by the line its span starts on.
        /// </summary>
        static int[] ByLine<T>(SpannableStringBuilder text, System.Func<T, int> value, params string[] lines) where T : Object =>
            lines.Select(line => value(Spans<T>(text).Single(s => text.ToString().Substring(text.GetSpanStart(s)).Split('\n')[0] == line)))
                .ToArray();

        [Fact]
        public void NestedItemsAreIndentedByDepth()
        {
            // Three levels of each list kind, so the margins can be compared depth by depth.
            var text = Read("<ulx><lix>a<ulx><lix>b<ulx><lix>c</lix></ulx></lix></ulx></lix></ulx>" +
                            "<ol><li>d<ol><li>e<ol><li>f</li></ol></li></ol></li></ol>");

            Assert.Equal(new[] { 0, 20, 40 }, ByLine<LeadingMarginSpanStandard>(text, s => s.GetLeadingMargin(true), "a", "b", "c"));
            Assert.Equal(new[] { 0, 20, 20 }, ByLine<LeadingMarginSpanStandard>(text, s => s.GetLeadingMargin(true), "1. d", "1. e", "1. f"));
            // Nested bullets expect a gap of 10 less BulletSpan's own margin, and each deeper
            // level 20 less again.
            var second = 10 - new BulletSpan(10).GetLeadingMargin(true);
            Assert.Equal(new[] { 10, second, second - 20 }, ByLine<MyBullet>(text, b => b.GapWidth, "a", "b", "c"));
        }

        [Fact]
        public void CodeCenterAndStrikeGetTheirSpans()
        {
            var text = Read("<code>x</code><center>y</center><strike>z</strike><s>w</s>");

            Assert.Equal("monospace", Spans<TypefaceSpan>(text).Single().Family);
            var center = Spans<AlignmentSpanStandard>(text).Single();
            Assert.Equal("y\n", text.ToString().Substring(text.GetSpanStart(center), text.GetSpanEnd(center) - text.GetSpanStart(center)));
            Assert.Equal(2, Spans<StrikethroughSpan>(text).Length);
        }

        [Fact]
        public void AnEmptyElementOnlyLosesItsMark()
        {
            // Empty elements add no characters and leave no span behind.
            var text = Read("a<code></code><center></center>");

            Assert.Equal("a", text.ToString());
            Assert.Empty(Spans<Object>(text));
        }

        [Fact]
        public void TrimTrailingWhitespaceKeepsTextAndSpansUpToTheLastCharacter()
        {
            var text = Read("<center>a\u00A0</center> <br/>");

            var trimmed = (SpannableStringBuilder)HtmlLabelRenderer.TrimTrailingWhitespace(text);

            // The non-breaking space stays as text; everything after it is removed.
            Assert.Equal("a\u00A0", trimmed.ToString());
            // The center span is cut to end at 2, right after the kept text.
            Assert.Equal(2, trimmed.GetSpanEnd(Spans<AlignmentSpanStandard>(trimmed).Single()));
            Assert.Equal("", HtmlLabelRenderer.TrimTrailingWhitespace(Read(" <br/>")).ToString());
        }
    }
}
