using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using CoreLibrary.Datos.Modelo;
namespace CanaryGuide.Converter
{
    /// <summary>
    /// One-way converter. ConvertBack throws NotSupportedException, so a TwoWay binding through it
    /// fails on write-back.
    /// </summary>
    public class AtributoToString : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return string.Empty;
        }

        object IValueConverter.ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
