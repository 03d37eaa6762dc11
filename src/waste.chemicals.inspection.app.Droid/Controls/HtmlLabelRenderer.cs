/*
 * Renders an HtmlLabel's text as HTML in the native TextView. It parses Element.Text with
 * Html.FromHtml and routes unknown tags to HtmlTagHandler, which draws lists, code, centring and
 * strikethrough. It makes links clickable in LinkColor and drops trailing whitespace. Any property
 * change on the element runs the whole parse again.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Xamarin.Forms;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Droid.Controls;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

[assembly: ExportRenderer(typeof(HtmlLabel), typeof(HtmlLabelRenderer))]

namespace waste.chemicals.inspection.app.Droid.Controls
{
    public class HtmlLabelRenderer : LabelRenderer
    {
        public HtmlLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // With no text, the view is cleared rather than showing stale content.
            if (Element?.Text == null)
            {
                Control?.SetText(string.Empty, TextView.BufferType.Spannable);
                return;
            }

            if (Control == null) return;

            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.N)
            {
                // From API 24 the framework parser handles ul and li itself, so they are renamed
                // to ulx and lix and reach HtmlTagHandler instead. Writing the renamed text back
                // to Element raises a property change and reruns this method once. The
                // replacements do not match tags that are already renamed, so that second pass
                // leaves the text unchanged.
                Element.Text = Element.Text.Replace("<ul>", "<ulx>").Replace("</ul>", "</ulx>").Replace("<li>", "<lix>").Replace("</li>", "</lix>");
            }

            var formattedText = global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.N ? Html.FromHtml(Element.Text, FromHtmlOptions.ModeLegacy, null, new HtmlTagHandler()) : Html.FromHtml(Element.Text, null, new HtmlTagHandler());
                         
            Control.Clickable = true;
            // LinkMovementMethod is what makes link spans respond to taps. Clickable alone does
            // not do that.
            Control.MovementMethod = LinkMovementMethod.Instance;
            Control.SetLinkTextColor(((HtmlLabel)Element).LinkColor.ToAndroid());
            Control.SetText(TrimTrailingWhitespace(formattedText), TextView.BufferType.Spannable);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // A null old element with the current element reuses the attach path, so the text is
            // parsed and styled again for any property.
            OnElementChanged(new ElementChangedEventArgs<Label>(null,this.Element));
        }

        /// <summary>
        /// Walks back from the last character while it is whitespace, then keeps the prefix with
        /// its spans. For "ab\n\n" (length 4), i steps 3, 2, then stops at 1 on 'b', and the result
        /// is the range 0 to 2, "ab". An all-whitespace or empty source ends at i = -1 and yields
        /// an empty sequence.
        /// </summary>
        public static ICharSequence TrimTrailingWhitespace(ICharSequence source)
        {
            if (source == null)
                return null;

            var i = source.Length();

            while (--i >= 0 && Character.IsWhitespace(source.CharAt(i)))
            {
            }

            return source.SubSequenceFormatted(0, i + 1);
        }
    }
}
