using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    /// <summary>
    /// Label whose Text is HTML; the platform renderer shows its links in LinkColor.
    /// </summary>
    public class HtmlLabel : Label
    {
        public static readonly BindableProperty LinkColorProperty =
            BindableProperty.Create(nameof(LinkColor), typeof(Color), typeof(HtmlLabel), Color.Default);

        public Color LinkColor
        {
            get => (Color)GetValue(LinkColorProperty);
            set => SetValue(LinkColorProperty, value);
        }
    }
}
