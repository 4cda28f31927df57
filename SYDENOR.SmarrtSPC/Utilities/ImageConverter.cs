using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace SYDENOR.SmarrtSPC.Utilities
{
    public static class ImageConverter
    {
        /// <summary>
        /// Converts a GDI+ bitmap (e.g. one read from the resources) to a WPF image source. The
        /// bitmap is copied through a PNG stream, so the result does not depend on the bitmap and
        /// is frozen for use on any thread. A null bitmap gives null.
        /// </summary>
        public static BitmapImage BitMapToBitmapImage(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();

                return image;
            }
        }
    }
}
