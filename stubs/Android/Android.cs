// Stand-in for Mono.Android's Android.* namespaces: the members the Droid head calls. A launch
// creates activities and calls OnCreate; started intents and toasts are printed; assets and
// drawables are read from the head's folders copied beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text.Method;
using Java.Lang;

namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : System.Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        internal void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        static readonly Lazy<string> Package = new Lazy<string>(() =>
            (string)XDocument.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root.Attribute("package"));

        /// <summary>
        /// Set by a test to act as a phone with no app for any intent: StartActivity(Intent) throws.
        /// </summary>
        public static bool NoActivityFound { get; set; }

        public string PackageName => Package.Value;

        public AssetManager Assets { get; } = new AssetManager();

        public Resources Resources { get; } = new Resources();

        public void StartActivity(Type type)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            // Android launches an activity through the system and then runs its full lifecycle.
            // This stub instead builds the activity and calls only OnCreate, synchronously and
            // with a null bundle.
            activity.Create(null);
        }

        public void StartActivity(Intent intent)
        {
            // Android reports a missing handler with ActivityNotFoundException, but this stub
            // throws InvalidOperationException; otherwise it only prints the intent.
            if (NoActivityFound)
                throw new InvalidOperationException($"No activity found to handle {intent.Action} {intent.Type}");
            Console.WriteLine($"start {intent.Action} {intent.Type} {intent.Data}");
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        /// <summary>
        /// The flags are ignored here, whereas Android stores them on the intent.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags) => this;
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        NewDocument = 0x80000,
        NewTask = 0x10000000
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public sealed class AssetManager
    {
        public Stream Open(string fileName) =>
            File.OpenRead(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }

    /// <summary>
    /// Ids are handed out as names are looked up: the platform's search icon, and the app's
    /// drawables found in Resources/drawable beside the build. Any other name gives 0.
    /// </summary>
    public class Resources
    {
        static readonly List<string> Names = new List<string> { "android:id/search_mag_icon" };

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var fullName = name.Contains(":") ? name : $"{defPackage}:{defType}/{name}";
            lock (Names)
            {
                if (!Names.Contains(fullName) && defType == "drawable" &&
                    Directory.EnumerateFiles(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "drawable"), name + ".*").Any())
                    Names.Add(fullName);
                // Ids here are list positions plus one, so the search icon is 1, unlike Android's
                // generated ids. An unknown name still gives 0, as on Android.
                return Names.IndexOf(fullName) + 1;
            }
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public override string ToString() => $"#{_argb:X8}";
    }

    public class Canvas
    {
        public void DrawText(string text, float x, float y, Paint paint) => throw new NotSupportedException("stand-in: nothing is drawn");
    }

    public class Paint
    {
        public enum Style
        {
            Fill
        }

        public Style GetStyle() => throw new NotSupportedException("stand-in: nothing is drawn");
        public void SetStyle(Style style) => throw new NotSupportedException("stand-in: nothing is drawn");
        public float Descent() => throw new NotSupportedException("stand-in: nothing is drawn");
    }

    public class PorterDuff
    {
        public enum Mode
        {
            SrcIn
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string _uri;

        internal Uri(string uri)
        {
            _uri = uri;
        }

        public override string ToString() => _uri;
    }
}

namespace Android.OS
{
    public sealed class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        P = 28
    }

    public class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The API level of the stand-in phone; a test may choose another.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
        }
    }

    public class Handler
    {
        /// <summary>
        /// As on a phone, an exception the callback throws ends the app.
        /// </summary>
        public bool PostDelayed(Action action, long delayMillis)
        {
            // The callback runs on a thread-pool thread, not on the handler's looper thread as on
            // Android.
            Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => ThreadPool.QueueUserWorkItem(__ => action()));
            return true;
        }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory =>
            new Java.IO.File(Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sdcard")).FullName);
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Android refreshes resource ids here, but this stub always throws.
        /// </summary>
        public static void UpdateIdValues() => throw new NotSupportedException("stand-in: Resource ids are generated by an Android build");
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public int Id { get; set; }
        public bool Clickable { get; set; }
        public bool VerticalScrollBarEnabled { get; set; } = true;

        public View FindViewById(int id) =>
            Id == id ? this : (this as ViewGroup)?.Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
    }

    public abstract class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        public View GetChildAt(int index) => index < Children.Count ? Children[index] : null;
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public enum BufferType
        {
            Spannable
        }

        public TextView(Context context) : base(context)
        {
        }

        public ICharSequence TextFormatted { get; private set; }
        public IMovementMethod MovementMethod { get; set; }
        public Color LinkTextColor { get; private set; }

        public void SetText(string text, BufferType type) => TextFormatted = new Android.Text.SpannableStringBuilder(text);

        public void SetText(ICharSequence text, BufferType type) => TextFormatted = text;

        public void SetLinkTextColor(Color color) => LinkTextColor = color;
    }

    public class ImageView : Android.Views.View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Color? ColorFilter { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
    }

    public class SearchView : Android.Views.ViewGroup
    {
        public SearchView(Context context) : base(context)
        {
            Children.Add(new ImageView(context) { Id = Resources.GetIdentifier("android:id/search_mag_icon", null, null) });
        }
    }

    public abstract class AbsListView : Android.Views.ViewGroup
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        public int Selector { get; private set; }

        public void SetSelector(int resID) => Selector = resID;
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }
    }

    public enum ToastLength
    {
        Short
    }

    public class Toast
    {
        readonly string _text;

        Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// Nothing appears on screen; the text is printed to the console instead.
        /// </summary>
        public void Show() => Console.WriteLine($"toast: {_text}");
    }
}
