// Stand-in for Xamarin.Forms.Platform.Android's renderers: the platform makes the renderer
// registered for an element and hands it the element; the base renderers make the native views
// the Droid head's renderers work on.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Looks up the renderer type registered for an element, builds it with its Context constructor
    /// if it has one and hands it the element. SetElement then moves the property-changed handler
    /// to the new element and calls OnElementChanged, where the native views are made.
    /// </summary>
    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);
    }

    public static class Platform
    {
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            // With no renderer registered this throws, where Xamarin.Forms falls back to a default
            // renderer.
            var type = Internals.Registrar.Registered.GetHandlerTypeForObject(element)
                       ?? throw new NotSupportedException($"stand-in: no renderer registered for {element.GetType()}");
            var renderer = (IVisualElementRenderer)(type.GetConstructor(new[] { typeof(Context) }) != null
                ? Activator.CreateInstance(type, context)
                : Activator.CreateInstance(type));
            renderer.SetElement(element);
            return renderer;
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color) =>
            new global::Android.Graphics.Color((int)(color.A * 255) << 24 | (int)(color.R * 255) << 16 | (int)(color.G * 255) << 8 | (int)(color.B * 255));
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer
        where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete; use the one that takes a Context")]
        protected VisualElementRenderer() : base(Forms.Context)
        {
        }

        public TElement Element { get; private set; }

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        internal void AddView(global::Android.Views.View child) => Children.Add(child);
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View
    {
        readonly Func<Context, TNativeView> _createControl;

        protected ViewRenderer(Context context, Func<Context, TNativeView> createControl) : base(context)
        {
            _createControl = createControl;
        }

        [Obsolete("This constructor is obsolete; use the one that takes a Context")]
        protected ViewRenderer(Func<Context, TNativeView> createControl)
        {
            _createControl = createControl;
        }

        public TNativeView Control { get; private set; }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            // Xamarin.Forms leaves the control to the derived renderer, which sets it through
            // SetNativeControl. Here the base makes Control for the first non-null element and
            // keeps it for every later element.
            if (Control == null && e.NewElement != null)
            {
                Control = _createControl(Context);
                AddView(Control);
            }
            base.OnElementChanged(e);
        }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context, c => new TextView(c))
        {
        }
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        [Obsolete("This constructor is obsolete; use the one that takes a Context")]
        public ListViewRenderer() : base(c => new global::Android.Widget.ListView(c))
        {
        }
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, SearchView>
    {
        [Obsolete("This constructor is obsolete; use the one that takes a Context")]
        public SearchBarRenderer() : base(c => new SearchView(c))
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>
    /// Lays out its pages' pager first and the tab strip, one tab per page, second.
    /// </summary>
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        [Obsolete("This constructor is obsolete; use the one that takes a Context")]
        public TabbedPageRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            if (e.NewElement != null && GetChildAt(0) == null)
            {
                AddView(new global::Android.Views.View(Context));
                AddView(new TabLayout(Context, e.NewElement.Children.Count));
            }
            base.OnElementChanged(e);
        }
    }
}
