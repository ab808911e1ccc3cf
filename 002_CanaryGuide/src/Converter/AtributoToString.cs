/*
 * Turns a sequence of Atributo objects into display text for a one-way binding: each Traduccion
 * that is not null becomes one line, and the lines are joined with newlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using CoreLibrary.Datos.Modelo;
using GuideLibrary;
namespace CanaryGuide.Converter
{
    public class AtributoToString : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // One Spanish label per line for the place's true attributes; a false one has none.
            return string.Join("\n", ((IEnumerable<Atributo>)value).Select(a => a.Traduccion).Where(t => t != null).ToArray());
        }

        object IValueConverter.ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Text cannot be mapped back to attributes, so a two-way binding through this
            // converter fails here.
            throw new NotSupportedException();
        }

        #endregion
    }
}
