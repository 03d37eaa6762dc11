/*
 * Android renderer for CustomListView that styles the native list when an element is attached. It
 * looks up a drawable whose name is LocalStyle in lower case and uses it as the row selector, then
 * shows or hides the vertical scrollbar from VerticalScrollBarIsVisible. Property changes go only
 * to the base renderer.
 */
using System.ComponentModel;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Droid.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XF = Xamarin.Forms;

[assembly: ExportRenderer(typeof(CustomListView), typeof(CustomListViewRenderer))]

namespace waste.chemicals.inspection.app.Droid.Controls
{
    public class CustomListViewRenderer : ListViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            var element = e.NewElement as CustomListView;

            if (this.Control != null)
            {
                if (element.LocalStyle != null)
                {
                    // Resource names are looked up in lower case, so a LocalStyle of
                    // "BlueSelector" resolves to the drawable "blueselector"; GetIdentifier
                    // returns 0 when no drawable has that name.
                    var selectorId = Resources.GetIdentifier(element.LocalStyle.ToLower(), "drawable", Context.PackageName);
                    Control.SetSelector(selectorId); //UI Specific code for Android here
                }

                // This runs whether or not LocalStyle is set, so the scrollbar setting is applied
                // on every attach.
                Control.VerticalScrollBarEnabled = element.VerticalScrollBarIsVisible;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }
}
