/*
 * Converts an image path for a binding. A non-empty string goes back unchanged for the binding to
 * resolve. Other input goes to cargarImagen, which looks the path up in the application's isolated
 * storage and decodes the file as a JPEG into a WriteableBitmap. It converts in one direction
 * only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.IO;
using Microsoft.Phone;

namespace CanaryGuide.Converter
{
    public class ImageToString : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string path = (string)value;
            if (path.Length > 0) return path;
            else return cargarImagen(path);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Carga una imagen del aislamiento de almacenamiento 
        /// </summary>
        private object cargarImagen(string path)
        {
            
                // The store and the stream are disposed when their blocks end. The bitmap returned
                // from inside them is already decoded, so it stays usable afterwards.
                using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (!isoFile.FileExists(path))
                        
                    {
                        // When there is no file, null is returned, so the bound element gets no
                        // image source.
                        return null;
                    }

                    // Read an image from isolated storage and decode it to a WriteableBitmap.
                    using (IsolatedStorageFileStream fileStream = isoFile.OpenFile(path, FileMode.Open, FileAccess.Read))
                    {
                        WriteableBitmap writeableBitmap = PictureDecoder.DecodeJpeg(fileStream);
                        return writeableBitmap;
                    }
                }     
        }
    }
}
