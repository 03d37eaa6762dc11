// Stand-in for Mono.Android's Android.Text namespaces: an editable string with a span list, the
// span types the Droid head makes, and an Html.FromHtml that only reads the markup: line breaks,
// paragraphs and links it handles itself, every other tag goes to the tag handler, as Android
// does with tags it does not know. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Text.Style;
using Java.Lang;
using Org.Xml.Sax;
using Object = Java.Lang.Object;

namespace Android.Text
{
    /// <summary>
    /// FromHtml walks text runs and tags with one regular expression and appends decoded text to a
    /// single builder. It passes each tag it does not handle to the caller's tag handler, which may
    /// append text and set spans on that same builder. Span flags are stored and returned as given,
    /// but unlike Android they never decide how a span responds to later edits.
    /// </summary>
    public enum SpanTypes
    {
        MarkMark = 17,
        ExclusiveExclusive = 33
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0
    }

    public interface ISpanned : ICharSequence
    {
        Object[] GetSpans(int start, int end, Class type);
        int GetSpanStart(Object tag);
        SpanTypes GetSpanFlags(Object tag);
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Object what);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(string text);
        IEditable Append(char text);
    }

    /// <summary>
    /// Text is only ever appended, so spans never move or grow: a mark stays where it was set.
    /// </summary>
    public class SpannableStringBuilder : Object, IEditable
    {
        readonly StringBuilder _text;
        readonly List<(Object What, int Start, int End, SpanTypes Flags)> _spans = new List<(Object, int, int, SpanTypes)>();

        public SpannableStringBuilder(string text)
        {
            _text = new StringBuilder(text);
        }

        public int Length() => _text.Length;

        public char CharAt(int index) => _text[index];

        public IEditable Append(string text)
        {
            _text.Append(text);
            return this;
        }

        public IEditable Append(char text)
        {
            _text.Append(text);
            return this;
        }

        public ICharSequence SubSequenceFormatted(int start, int end)
        {
            var sub = new SpannableStringBuilder(_text.ToString(start, end - start));
            foreach (var span in _spans.Where(s => s.Start <= end && s.End >= start))
                sub._spans.Add((span.What, System.Math.Max(span.Start, start) - start, System.Math.Min(span.End, end) - start, span.Flags));
            return sub;
        }

        public Object[] GetSpans(int start, int end, Class type) =>
            _spans.Where(s => type.Type.IsInstanceOfType(s.What) && s.Start <= end && s.End >= start).Select(s => s.What).ToArray();

        public int GetSpanStart(Object tag) => _spans.FindIndex(s => s.What == tag) is var i && i >= 0 ? _spans[i].Start : -1;

        public int GetSpanEnd(Object tag) => _spans.FindIndex(s => s.What == tag) is var i && i >= 0 ? _spans[i].End : -1;

        public SpanTypes GetSpanFlags(Object tag) => _spans.FirstOrDefault(s => s.What == tag).Flags;

        public void SetSpan(Object what, int start, int end, SpanTypes flags)
        {
            RemoveSpan(what);
            _spans.Add((what, start, end, flags));
        }

        public void RemoveSpan(Object what) => _spans.RemoveAll(s => s.What == what);

        public override string ToString() => _text.ToString();
    }

    public class Html
    {
        public interface IImageGetter
        {
        }

        public interface ITagHandler
        {
            void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader);
        }

        public static ISpanned FromHtml(string source, FromHtmlOptions flags, IImageGetter imageGetter, ITagHandler tagHandler) =>
            Read(source, tagHandler);

        [Obsolete("deprecated")]
        public static ISpanned FromHtml(string source, IImageGetter imageGetter, ITagHandler tagHandler) =>
            Read(source, tagHandler);

        static ISpanned Read(string source, ITagHandler tagHandler)
        {
            var output = new SpannableStringBuilder("");
            var links = new Stack<(string Href, int Start)>();
            foreach (Match m in Regex.Matches(source, @"<(/?)(\w+)([^>]*)>|[^<]+"))
            {
                if (!m.Groups[2].Success)
                {
                    // HTML white space runs fold to one space, and none starts a line.
                    var text = Regex.Replace(WebUtility.HtmlDecode(m.Value), "[ \t\n\r\f]+", " ");
                    if (output.Length() == 0 || output.ToString().EndsWith("\n"))
                        text = text.TrimStart(' ');
                    output.Append(text);
                    continue;
                }

                var opening = m.Groups[1].Value == "";
                var tag = m.Groups[2].Value.ToLowerInvariant();
                if (tag == "br")
                    output.Append("\n");
                else if (tag == "p" || tag == "div")
                {
                    while (output.Length() > 0 && !output.ToString().EndsWith(tag == "p" ? "\n\n" : "\n"))
                        output.Append("\n");
                }
                else if (tag == "a" && opening)
                    links.Push((Regex.Match(m.Groups[3].Value, "href\\s*=\\s*[\"']([^\"']*)").Groups[1].Value, output.Length()));
                else if (tag == "a" && links.Count > 0)
                {
                    var link = links.Pop();
                    output.SetSpan(new URLSpan(link.Href), link.Start, output.Length(), SpanTypes.ExclusiveExclusive);
                }
                else
                    tagHandler?.HandleTag(opening, tag, output, null);
            }
            return output;
        }
    }

    public abstract class Layout
    {
        public enum Alignment
        {
            AlignCenter
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class LinkMovementMethod : Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Style
{
    public class URLSpan : Object
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }
    }

    public class BulletSpan : Object
    {
        const int BulletRadius = 4;

        public BulletSpan(int gapWidth)
        {
            GapWidth = gapWidth;
        }

        public int GapWidth { get; }

        public virtual int GetLeadingMargin(bool first) => 2 * BulletRadius + GapWidth;

        /// <summary>
        /// Android draws the bullet here; this stub always throws.
        /// </summary>
        public virtual void DrawLeadingMargin(Android.Graphics.Canvas c, Android.Graphics.Paint p, int x, int dir,
            int top, int baseline, int bottom, ICharSequence text, int start, int end, bool first, Layout layout) =>
            throw new NotSupportedException("stand-in: nothing is drawn");
    }

    public class LeadingMarginSpanStandard : Object
    {
        readonly int _every;

        public LeadingMarginSpanStandard(int every)
        {
            _every = every;
        }

        public int GetLeadingMargin(bool first) => _every;
    }

    public class TypefaceSpan : Object
    {
        public TypefaceSpan(string family)
        {
            Family = family;
        }

        public string Family { get; }
    }

    public class AlignmentSpanStandard : Object
    {
        /// <summary>
        /// The alignment is dropped, unlike Android's span, which keeps it for its Alignment
        /// property.
        /// </summary>
        public AlignmentSpanStandard(Layout.Alignment align)
        {
        }
    }

    public class StrikethroughSpan : Object
    {
    }
}
