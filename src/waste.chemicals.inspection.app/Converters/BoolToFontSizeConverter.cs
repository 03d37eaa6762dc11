/*
 * Maps true to font size 16 and false to 18. A non-bool value makes the cast throw, and
 * ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Converters
{
    public class BoolToFontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? 16d : 18d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
