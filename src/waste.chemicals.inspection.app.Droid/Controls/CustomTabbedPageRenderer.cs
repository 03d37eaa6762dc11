/*
 * Renderer registered for every TabbedPage that keeps the Android tab strip in step with the
 * page's CurrentPage. OnElementChanged stores the attached page in _tabbedPage. When CurrentPage
 * changes, a callback posted 200 ms later reads that field and selects the tab at the current
 * page's index. Because the callback runs later, it checks again that a page and a tab strip are
 * present before selecting.
 */
using System.ComponentModel;
using Android.OS;
using Android.Support.Design.Widget;
using waste.chemicals.inspection.app.Droid.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Views.ViewGroup;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(TabbedPage), typeof(CustomTabbedPageRenderer))]

namespace waste.chemicals.inspection.app.Droid.Controls
{
    public class CustomTabbedPageRenderer : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer
    {
        /// <summary>
        /// Set on every attach and detach. It is null after a detach, which makes any pending
        /// callback return early.
        /// </summary>
        private TabbedPage _tabbedPage;

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == "CurrentPage")
            {
                // The tab strip is found by position, as the renderer's second child view, and is
                // captured before the delay.
                var tabLayout = (global::Android.Support.Design.Widget.TabLayout)GetChildAt(1);
                // Handler() with no arguments uses the current thread's looper, so the selection
                // runs on the thread that raised the property change.
                new Handler().PostDelayed(() =>
                {
                    if (_tabbedPage == null || tabLayout == null)
                        return;

                    // selecting the currentpage page after 200 miliseconds; IndexOf gives -1, and
                    // there is no tab, when CurrentPage is no longer among Children.
                    tabLayout
                        .GetTabAt(_tabbedPage.Children.IndexOf(_tabbedPage.CurrentPage))
                        ?.Select();
                }, 200);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            // NewElement is null when the renderer is detached.
            _tabbedPage = e.NewElement;
        }
    }
}
