/*
 * Frame whose InnerColor is copied into BackgroundColor and whose outline is hidden when
 * BorderThickness is 0. The shadow is turned off in the constructor.
 */
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    /// <summary>
    /// Frame filled with InnerColor; a BorderThickness of 0 hides the outline.
    /// </summary>
    public class RoundedBorder : Frame
    {
        /// <summary>
        /// The callback runs only when the value changes, so BackgroundColor keeps its own value
        /// until InnerColor is first set.
        /// </summary>
        public static readonly BindableProperty InnerColorProperty =
            BindableProperty.Create(nameof(InnerColor), typeof(Color), typeof(RoundedBorder), Color.Default,
                propertyChanged: (b, o, n) => ((RoundedBorder)b).BackgroundColor = (Color)n);

        /// <summary>
        /// The default of 1 keeps the outline visible unless 0 is set.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty =
            BindableProperty.Create(nameof(BorderThickness), typeof(double), typeof(RoundedBorder), 1d);

        public RoundedBorder()
        {
            HasShadow = false;
        }

        public Color InnerColor
        {
            get => (Color)GetValue(InnerColorProperty);
            set => SetValue(InnerColorProperty, value);
        }

        public double BorderThickness
        {
            get => (double)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // BorderColor changes are checked as well, so a colour set after a thickness of 0 is
            // made transparent again. The Transparent test stops the BorderColor change raised
            // here from setting it once more.
            if ((propertyName == nameof(BorderThickness) || propertyName == BorderColorProperty.PropertyName)
                && BorderThickness == 0 && BorderColor != Color.Transparent)
            {
                BorderColor = Color.Transparent;
            }
        }
    }
}
