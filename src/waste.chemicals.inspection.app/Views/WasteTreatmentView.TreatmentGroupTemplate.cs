/*
 * Builds the cell template for a treatment group, drawing each group as a rounded border whose
 * content is a list of the group's "Items", each item shown with the item template resource. The
 * border's margin depends on the platform. Every resource is looked up when a cell is created,
 * first on this view and then on the application. A missing key throws, so each named resource
 * must exist in one of those dictionaries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using waste.chemicals.inspection.app.Controls;

namespace waste.chemicals.inspection.app.Views {
	public partial class WasteTreatmentView : BaseWasteTreatmentView {
        private DataTemplate CreateTreatmentGroupTemplate () {
            return new DataTemplate (() => {
                // Only Android, iOS and UWP get an entry. Other platforms fall back to
                // OnPlatform's default value.
                var margin = new OnPlatform<Thickness> ();
                margin.Platforms.Add (new On {
                    Platform = new List<string> { "Android" },
                    Value = FindResource ("AndroidFrameMargin")
                });
                margin.Platforms.Add (new On {
                    Platform = new List<string> { "iOS" },
                    Value = FindResource ("IosFrameMargin")
                });
                margin.Platforms.Add (new On {
                    Platform = new List<string> { "UWP" },
                    Value = FindResource ("WindowsFrameMargin")
                });

                var itemsList = new StackLayoutList {
                    ItemTemplate = (DataTemplate)FindResource ("TreatmentItemTemplate")
                };
                // "Items" resolves against each cell's binding context, so every group object
                // needs that property.
                itemsList.SetBinding (StackLayoutList.ItemsSourceProperty, "Items");

                var border = new RoundedBorder {
                    Padding = (Thickness)FindResource ("DefaultRoundedBorderPadding"),
                    CornerRadius = 5f,
                    InnerColor = (Color)FindResource ("DefaultInnerColor"),
                    OutlineColor = (Color)FindResource ("DefaultBorderColor"),
                    Margin = margin,
                    Content = itemsList
                };

                return new ViewCell { View = border };
            });
        }

        private object FindResource (string key) {
            object value;
            // The view's own entries win over application entries with the same key.
            if (Resources != null && Resources.TryGetValue (key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue (key, out value))
                return value;
            // Throwing names the key, instead of returning null for the unboxing casts above to
            // fail on.
            throw new KeyNotFoundException ($"StaticResource not found for key {key}");
        }
	}
}
