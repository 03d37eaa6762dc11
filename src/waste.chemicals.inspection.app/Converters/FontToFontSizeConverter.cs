/*
 * The parameter is the base size and the value is the setting name. Small subtracts 4, Large adds
 * 4 and Extra large adds 8. For example, parameter 14 with Large gives 18.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Converters
{
    public class FontToFontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var returnValue = System.Convert.ToDouble(parameter);

            var size = value as string;

            if (size == null)
            {
                return returnValue;
            }

            // Names must match exactly, including case. Any other string, or a non-string value,
            // returns the base size unchanged.
            switch (size)
            {
                case "Small":
                    returnValue -= 4;
                    break;

                case "Large":
                    returnValue += 4;
                    break;

                case "Extra large":
                    returnValue += 8;
                    break;
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
