/*
 * Shows a TText in a binding by indexing it with GestionGuide.Instance.Cod. A null value becomes
 * an empty string, and ConvertBack is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using CoreLibrary.Controlador.Tipo;
using GuideLibrary;

namespace CanaryGuide.Converter
{
    public class TTextToString : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return string.Empty;
            TText t = (TText)value;
            // Cod is read each time a conversion runs, so the text picked follows that shared
            // value as it stands at that moment.
            return t[GestionGuide.Instance.Cod];
        }

        object IValueConverter.ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
