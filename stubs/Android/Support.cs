// Stand-in for the Xamarin.Android.Support libraries (design and compat) and for
// Plugin.CurrentActivity: the members the Droid head calls. A permission request is printed;
// the permission a check answers can be set by a test.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Support.Design.Widget
{
    /// <summary>
    /// A TabLayout holds only its list of tabs and the selected position; no views or listeners are
    /// attached.
    /// </summary>
    public class TabLayout : Android.Views.ViewGroup
    {
        readonly List<Tab> _tabs = new List<Tab>();

        public TabLayout(Context context, int tabCount) : base(context)
        {
            for (var i = 0; i < tabCount; i++)
                _tabs.Add(new Tab(this, i));
        }

        public int SelectedTabPosition { get; private set; }

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public sealed class Tab
        {
            readonly TabLayout _layout;
            readonly int _position;

            internal Tab(TabLayout layout, int position)
            {
                _layout = layout;
                _position = position;
            }

            /// <summary>
            /// Only the position changes: unlike Android, no tab-selected listener is told.
            /// </summary>
            public void Select() => _layout.SelectedTabPosition = _position;
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            Console.WriteLine($"request {string.Join(" ", permissions)}");
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// What the user has granted the app; a test may deny it.
        /// </summary>
        public static Permission Answer { get; set; } = Permission.Granted;

        /// <summary>
        /// Both the context and the permission asked for are ignored.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission) => Answer;
    }

    public static class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            new Android.Net.Uri($"content://{authority}/{Path.GetFileName(file.AbsolutePath)}");
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        void Init(Activity activity, Android.OS.Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        class CurrentActivity : ICurrentActivity
        {
            public Activity Activity { get; set; }

            public void Init(Activity activity, Android.OS.Bundle bundle) => Activity = activity;
        }
    }
}
