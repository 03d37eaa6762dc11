/*
 * True gives a margin of 30 left and 10 right. False gives 10 on both sides. Top and bottom are 0
 * in both cases, and ConvertBack passes its input through.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Converters
{
    public class BoolToThicknessConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? new Thickness(30,0,10,0) : new Thickness(10,0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
