/*
 * Code-behind for a compiled XAML page derived from BaseAboutView.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : BaseAboutView
    {
        public AboutView()
        {
            // Builds the XAML-defined elements, which stay null until this runs.
            InitializeComponent();
        }
    }
}
