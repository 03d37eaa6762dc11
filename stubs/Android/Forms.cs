// Stand-in for the platform part of Xamarin.Forms.Platform.Android: Forms.Init installing headless
// services, ExportRendererAttribute, and the activity that loads the application and, as the
// renderers would, sends Appearing and Disappearing as pages come on and off the screen.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        /// <summary>
        /// The activity given to Init; renderers made without a context draw on it.
        /// </summary>
        internal static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new HeadlessServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// No screen and no separate UI thread: work for the main thread runs at once, timers run
        /// on the thread pool, and the mail app or browser an address would open is printed.
        /// </summary>
        class HeadlessServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => action();

            public Ticker CreateTicker() => new HeadlessTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public void OpenUriAction(Uri uri) => Console.WriteLine($"open {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    if (callback())
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                        timer.Dispose();
                }, null, interval, Timeout.InfiniteTimeSpan);
            }

            /// <summary>
            /// Reached only for the default size of text; a phone's default text size is 14.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size == NamedSize.Default ? 14 : throw Unreached();

            public string GetHash(string input) => throw Unreached();
            public string GetMD5Hash(string input) => throw Unreached();
            public Color GetNamedColor(string name) => throw Unreached();
            public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw Unreached();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw Unreached();
            public void QuitApplication() => throw Unreached();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw Unreached();

            static NotSupportedException Unreached() => new NotSupportedException("stand-in: not reached by the app");
        }

        /// <summary>
        /// Nothing is drawn, so an animation need not wait for frames: once started, it is sent
        /// signals at once until it has run to its end.
        /// </summary>
        class HeadlessTicker : Ticker
        {
            bool _enabled;

            protected override void EnableTimer()
            {
                _enabled = true;
                while (_enabled)
                    SendSignals(1000);
            }

            protected override void DisableTimer() => _enabled = false;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        static readonly string[] Parts = { "CurrentPage", "Flyout", "Detail" };

        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
            application.ModalPushing += (s, e) => Disappear(Top(application));
            application.ModalPushed += (s, e) => Appear(e.Modal);
            application.ModalPopping += (s, e) => Disappear(e.Modal);
            application.ModalPopped += (s, e) => Appear(Top(application));
            // As the renderers would, scrolls requested of any scroll view finish at once.
            application.DescendantAdded += (s, e) => FinishScrollsAtOnce(e.Element);
            foreach (var element in application.Descendants())
                FinishScrollsAtOnce(element);
            application.SendStart();
            Appear(application.MainPage);
        }

        static void FinishScrollsAtOnce(Element element)
        {
            if (element is ScrollView scroll)
                scroll.ScrollToRequested += (s, e) => ((IScrollViewController)s).SendScrollFinished();
        }

        static readonly PropertyInfo PlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>
        /// A page on screen has a renderer: it is platform-enabled (so its alerts and sheets are
        /// sent) and fills the phone's screen of 360 by 640.
        /// </summary>
        static void Render(Page page)
        {
            PlatformEnabled.SetValue(page, true);
            page.Layout(new Rectangle(0, 0, 360, 640));
        }

        static Page Top(Application application) =>
            application.MainPage.Navigation.ModalStack.LastOrDefault() ?? application.MainPage;

        /// <summary>
        /// A page on screen shows the pages it holds: a flyout (master-detail) page both its parts, a
        /// navigation or tabbed page its current page. While it is on screen, a change of those
        /// takes the old part off and puts the new one on.
        /// </summary>
        static IEnumerable<Page> Shown(Page page) =>
            page is FlyoutPage flyout ? new[] { flyout.Flyout, flyout.Detail }
            : page is IPageContainer<Page> container ? new[] { container.CurrentPage }
            : Enumerable.Empty<Page>();

        static Page Part(object page, string property) =>
            property == "CurrentPage" ? ((IPageContainer<Page>)page).CurrentPage
            : property == "Flyout" ? ((FlyoutPage)page).Flyout
            : ((FlyoutPage)page).Detail;

        static void Appear(Page page)
        {
            if (page == null)
                return;
            Render(page);
            page.SendAppearing();
            page.PropertyChanging -= OnPartChanging;
            page.PropertyChanged -= OnPartChanged;
            page.PropertyChanging += OnPartChanging;
            page.PropertyChanged += OnPartChanged;
            foreach (var shown in Shown(page).ToList())
                Appear(shown);
        }

        static void Disappear(Page page)
        {
            if (page == null)
                return;
            page.PropertyChanging -= OnPartChanging;
            page.PropertyChanged -= OnPartChanged;
            foreach (var shown in Shown(page).ToList())
                Disappear(shown);
            page.SendDisappearing();
        }

        static void OnPartChanging(object sender, Xamarin.Forms.PropertyChangingEventArgs e)
        {
            if (Parts.Contains(e.PropertyName))
                Disappear(Part(sender, e.PropertyName));
        }

        static void OnPartChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Parts.Contains(e.PropertyName))
                Appear(Part(sender, e.PropertyName));
        }
    }
}
