/*
 * Converts between a BitmapImage and an array of PNG bytes, in both directions, for image columns
 * stored in a data row. ImageToByte always encodes a single frame as PNG. ToImageBitmap returns
 * null for anything that is not a non-empty byte array.
 */
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Salaire_
{
    /// <summary>
    /// Image en octets et retour, pour les colonnes d'image d'une ligne de donnees
    /// (GetInfoSocieteToDataRow et SetInfoSocieteToContro de ConfigParam).
    /// </summary>
    public static class ControleMedote
    {
        public static byte[] ImageToByte(BitmapImage image)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                return ms.ToArray();
            }
        }

        public static ImageSource ToImageBitmap(object valeur)
        {
            byte[] octets = valeur as byte[];
            if (octets == null || octets.Length == 0)
                return null;
            BitmapImage image = new BitmapImage();
            using (MemoryStream ms = new MemoryStream(octets))
            {
                image.BeginInit();
                // OnLoad reads the whole stream during EndInit. That is why the using block can
                // dispose the MemoryStream right after, while the image stays usable.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
            }
            return image;
        }
    }
}
