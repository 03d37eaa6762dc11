/*
 * Exposes the user's font size to a view, seeded from Settings, and writes it back to Settings
 * only when SetField reports a real change.
 */
using waste.chemicals.inspection.app.Helpers;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class BaseEyeViewModel : BaseViewModel
    {
        private string _fontSize = Settings.FontSize;

        public string FontSize
        {
            get => _fontSize;
            set
            {
                if (SetField(ref _fontSize, value))
                {
                    Settings.FontSize = value;
                }
            }
        }
    }
}
