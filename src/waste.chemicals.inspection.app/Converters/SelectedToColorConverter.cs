using System;
using System.Globalization;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Converters
{
    /// <summary>
    /// The parameter holds three colours separated by semicolons: the first for null, the second
    /// for false and the third for true. "Gray;White;Blue" with true gives Blue.
    /// </summary>
    public class SelectedToColorConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var colors = ((string)parameter).Split(';');

            if (value == null)
            {
                return new ColorTypeConverter().ConvertFromInvariantString(colors[0]);
            }

            return (bool) value ? 
                new ColorTypeConverter().ConvertFromInvariantString(colors[2]) : 
                new ColorTypeConverter().ConvertFromInvariantString(colors[1]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
