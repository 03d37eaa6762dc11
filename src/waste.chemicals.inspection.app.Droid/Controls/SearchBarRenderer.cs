/*
 * Renderer registered for every SearchBar that tints its magnifier icon with the element's
 * PlaceholderColor when an element is attached. If the platform exposes no such icon, the bar
 * keeps its default look.
 */
using Android.Graphics;
using Android.Widget;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Droid.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(SearchBar), typeof(waste.chemicals.inspection.app.Droid.Controls.SearchBarRenderer))]

namespace waste.chemicals.inspection.app.Droid.Controls
{
    public class SearchBarRenderer : Xamarin.Forms.Platform.Android.SearchBarRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            // A detached renderer has no element to take the colour from.
            if (e.NewElement == null)
                return;

            // The fully qualified "package:type/name" form lets type and package be null;
            // GetIdentifier returns 0 when the id is unknown, which skips the tint.
            int searchIconId = Control.Resources.GetIdentifier("android:id/search_mag_icon", null, null);

            if (searchIconId>0)
            {
                ImageView icon = (ImageView)Control.FindViewById(searchIconId);
                // SrcIn paints the icon's visible pixels in the colour and keeps its shape.
                icon.SetColorFilter(e.NewElement.PlaceholderColor.ToAndroid(), PorterDuff.Mode.SrcIn);
            }
        }
    }
}
