/*
 * Html.FromHtml calls this tag handler for tags it does not render itself. An opening tag drops a
 * zero-width marker span of a tag-specific type at the current end of the output. The matching
 * closing tag finds the latest such marker, removes it, and lays real styling spans over the text
 * written since. _lists tracks which lists are open, innermost on top, and its Count drives list
 * indentation. _olNextIndex keeps the next number for each open ordered list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Org.Xml.Sax;
using Object = Java.Lang.Object;

namespace waste.chemicals.inspection.app.Droid.Controls
{
    public class HtmlTagHandler : Object, Html.ITagHandler
    {
        /// <summary>
        /// Holds the open list tag names as received; Count is the nesting depth, 1 inside a
        /// top-level list.
        /// </summary>
        private readonly Stack<string> _lists = new Stack<string>();
        /// <summary>
        /// Has one entry per open ol, pushed and popped with it; the top entry is the number the
        /// next item of the innermost ordered list will get.
        /// </summary>
        private readonly Stack<int> _olNextIndex = new Stack<int>();

        readonly static int Indent = 10;
        readonly static int ListItemIndent = Indent * 2;
        /// <summary>
        /// This shared span is used only to measure a bullet's leading margin for the nested-list
        /// correction.
        /// </summary>
        readonly static BulletSpan Bullet = new BulletSpan(Indent);

        public void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader)
        {
            if (opening)
            {
                if (tag.ToLower() == "ul" || tag.ToLower() == "ulx")
                    _lists.Push(tag);
                else if (tag.Equals("ol"))
                {
                    _lists.Push(tag);
                    _olNextIndex.Push(1);
                }
                else if (tag.Equals("li") || tag.Equals("lix"))
                {
                    // Each list item starts on its own line unless the output is empty or already
                    // ends in a newline.
                    if (output.Length() > 0 && output.CharAt(output.Length() - 1) != '\n')
                        output.Append("\n");

                    var parentList = _lists.Peek();

                    if (parentList.Equals("ol"))
                    {
                        Start(output, new Ol());
                        // The current number and ". " are written into the text, and then the top
                        // counter is replaced by one more, so items read "1. ", "2. ", and so on.
                        output.Append(_olNextIndex.Peek().ToString()).Append('.').Append(' ');
                        _olNextIndex.Push(_olNextIndex.Pop() + 1);
                    }
                    else if (parentList.Equals("ul") || parentList.Equals("ulx"))
                    {
                        Start(output, new Ul());
                    }
                }
                else if (tag.Equals("code"))
                    Start(output, new Code());
                else if (tag.Equals("center"))
                    Start(output, new Center());
                else if (tag.Equals("s") || tag.Equals("strike"))
                    Start(output, new Strike());
            }
            else
            {
                if (tag.ToLower().Equals("ul") || tag.ToLower().Equals("ulx"))
                    _lists.Pop();
                else if (tag.Equals("ol"))
                {
                    _lists.Pop();
                    _olNextIndex.Pop();
                }
                else if (tag.Equals("li") || tag.Equals("lix"))
                {
                    if (_lists.Peek().Equals("ul") || _lists.Peek().Equals("ulx"))
                    {
                        if (output.Length() > 0 && output.CharAt(output.Length() - 1) != '\n')
                            output.Append("\n");

                        // Nested BulletSpans increases distance between bullet and text, so we must prevent it. 
                        var indent = Indent;
                        // With depth d, the margin span below is 20*(d-1): 0 at the top level, 20
                        // for one nested list, 40 for two. The bullet gap starts at 10, less the
                        // bullet's own margin when nested, and less 20 for each level beyond two.
                        if (_lists.Count > 1)
                        {
                            indent = Indent - Bullet.GetLeadingMargin(true);
                            if (_lists.Count > 2)
                            {
                                // This get's more complicated when we add a LeadingMarginSpan into the same line:
                                // we have also counter it's effect to BulletSpan
                                indent -= (_lists.Count - 2) * ListItemIndent;
                            }
                        }

                        End(output, typeof(Ul), false, new LeadingMarginSpanStandard(ListItemIndent * (_lists.Count - 1)), new MyBullet(indent));
                    }
                    else if (_lists.Peek().Equals("ol"))
                    {
                        if (output.Length() > 0 && output.CharAt(output.Length() - 1) != '\n')
                            output.Append("\n");

                        // For ordered lists the margin is 0 at depth 1 and 20 at depth 2. At depth
                        // 3 it is 40 - 20 = 20, so every nested level gets 20.
                        var indent = ListItemIndent * (_lists.Count - 1);
                        if (_lists.Count > 2)
                        {
                            // Same as in unordered lists: counter the effect of nested Spans
                            indent -= (_lists.Count - 2) * ListItemIndent;
                        }

                        End(output, typeof(Ol), false, new LeadingMarginSpanStandard(indent));
                    }
                }
                else if (tag.Equals("code"))
                    End(output, typeof(Code), false, new TypefaceSpan("monospace"));
                else if (tag.Equals("center"))
                    End(output, typeof(Center), true, new AlignmentSpanStandard(Android.Text.Layout.Alignment.AlignCenter));
                else if (tag.Equals("s"))
                    End(output, typeof(Strike), false, new StrikethroughSpan());
                else if (tag.Equals("strike"))
                    End(output, typeof(Strike), false, new StrikethroughSpan());
            }
        }

        /// <summary>
        /// A zero-length MarkMark span is placed at the insertion point. Its start stays where the
        /// tag opened while text is appended after it, and End reads that start back.
        /// </summary>
        private void Start(IEditable output, Object mark)
        {
            var len = output.Length();
            output.SetSpan(mark, len, len, SpanTypes.MarkMark);
        }

        /// <summary>
        /// Example: for &lt;s&gt;ab&lt;/s&gt; the mark starts at 0 and the text is 2 long at the
        /// close, so a strikethrough spans 0 to 2. Each replacement span is applied over that same
        /// range.
        /// </summary>
        private void End(IEditable output, Type kind, bool paragraphStyle, params Object[] replaces)
        {
            var mark = GetLast(output, kind);
            var where = output.GetSpanStart(mark);
            var len = output.Length();

            output.RemoveSpan(mark);

            // An element with no content (start equals the current length) gets no styling, but
            // its mark is still removed.
            if (where != len)
            {
                var thisLen = len;

                if (paragraphStyle)
                {
                    output.Append("\n");
                    thisLen++;
                }

                foreach (var replace in replaces)
                {
                    // ExclusiveExclusive keeps text appended later from extending the span.
                    output.SetSpan(replace, where, thisLen, SpanTypes.ExclusiveExclusive);
                }
            }
        }

        private static Object GetLast(IEditable text, Type kind)
        {
            // Only spans whose class is the requested marker type are returned, across the whole
            // text.
            Object[] objs = text.GetSpans(0, text.Length(), Class.FromType(kind));

            if (objs.Length == 0)
                return null;

            // Scans from the end so nested marks of one kind close innermost first; End removes a
            // mark when it closes, so the flag check only guards.
            for (int i = objs.Length; i > 0; i--)
            {
                // The scan starts from the end, so the innermost open mark of a kind is found
                // first. The flag check skips spans that are not open marks.
                if (text.GetSpanFlags(objs[i - 1]) == SpanTypes.MarkMark)
                    return objs[i - 1];
            }

            return null;
        }

        // ReSharper disable UnusedParameter.Local
        private class Ul : Object { }
        /// <summary>
        /// Ul above and these empty classes are used only as span types, so GetLast can find the
        /// open mark for one tag kind by its class.
        /// </summary>
        private class Ol : Object { }
        private class Code : Object { }
        private class Center : Object { }
        private class Strike : Object { }
        // ReSharper restore UnusedParameter.Local
    }

    /// <summary>
    /// A bullet span that draws a check mark instead of the dot and reserves a fixed margin.
    /// </summary>
    public class MyBullet : BulletSpan
    {
        public MyBullet(int gap) : base(gap)
        {
        }

        public override void DrawLeadingMargin(Canvas c, Paint p, int x, int dir,
               int top, int baseline, int bottom, ICharSequence text, int start, int end, bool first, Android.Text.Layout layout)
        {
            if (first)
            { // Only draw once for a multi-line paragraph
                Paint.Style paintStyle = p.GetStyle();

                p.SetStyle(Paint.Style.Fill);
                // The mark is drawn at a fixed x of 20 regardless of x and dir. Its baseline is
                // the line bottom minus the paint's descent.
                c.DrawText("✓", 20f,bottom - p.Descent(), p);
                // The paint is shared with text drawing, so its style is restored after filling.
                p.SetStyle(paintStyle);
            }
        }

        public override int GetLeadingMargin(bool first)
        {
            // Every line of the paragraph, first or not, reserves 60 pixels, whatever gap was
            // passed in.
            return 60;
        }

    }
}
