/*
 * Returns an image file name. Every path, including null and "pdf", yields doc_pdf_{parameter}.png
 * when a parameter is given, so "white" gives doc_pdf_white.png. Without a parameter it yields
 * doc_pdf_black.png.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Converters
{
    public class DocTypeToImageConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return parameter != null ? $"doc_pdf_{parameter}.png" : "doc_pdf_black.png";
            }

            switch (value.ToString().ToLower())
            {
                case "pdf":
                    return parameter != null ? $"doc_pdf_{parameter}.png" : "doc_pdf_black.png";
                default:
                    return parameter != null ? $"doc_pdf_{parameter}.png" : "doc_pdf_black.png";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
