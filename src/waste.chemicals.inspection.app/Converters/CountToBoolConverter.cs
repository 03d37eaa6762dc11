/*
 * Returns true only when the value, which must be a boxed int, is exactly 0. ConvertBack returns
 * its input unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Converters
{
    public class CountToBoolConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value == 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
