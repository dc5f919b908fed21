/*
 * Turns image files on disk into WPF BitmapImages and scales wide images down for display. A
 * missing file gives a packaged placeholder. An image wider than destWidth is redrawn at destWidth
 * with its aspect ratio kept. Every bitmap result passes through ConvertImage2BitmapImage, which
 * re-encodes it as PNG in memory.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DSCreatorDuo.Security
{
    class ImageFunction
    {
        public static BitmapImage ProcessImagePath(String filepath, int destWidth)
        {
            if(File.Exists(filepath) == false)
            {
                return new BitmapImage(new Uri("pack://application:,,,/Image/im_lost@2x.png"));
            }
            using System.Drawing.Image image = System.Drawing.Image.FromFile(filepath);
            try
            {
                int width = 0;
                int height = 0;
                int imageWidth = image.Width;
                int imageHeight = image.Height;
                // Images are only ever shrunk. For example, 4000x3000 with destWidth 800 gives
                // width 800 and height 3000*800/4000 = 600, and multiplying before dividing keeps
                // the integer height from being cut short early.
                if (imageWidth > destWidth)
                {
                    width = destWidth;
                    height = imageHeight * destWidth / imageWidth;
                }
                else
                {
                    return ConvertImage2BitmapImage(image);
                }

                using Bitmap bitmap = new Bitmap(width, height);
                Graphics graphics = Graphics.FromImage(bitmap);
                // Clearing to Transparent gives alpha 0 to any pixel the drawing leaves uncovered.
                graphics.Clear(System.Drawing.Color.Transparent);
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The whole source image, from pixel 0,0 to its full width and height, is
                // stretched into the smaller destination rectangle.
                graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                graphics.Dispose();
                var imageParameters = new EncoderParameters();
                imageParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                image.Dispose();
                return ConvertImage2BitmapImage(bitmap);
            }
            catch
            {
                // Any exception during scaling falls back to converting the original, unscaled
                // image.
                return ConvertImage2BitmapImage(image);
            }

        }
        public static BitmapImage ConvertImage2BitmapImage(System.Drawing.Image img)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // PNG keeps the alpha channel that the transparent clear produced.
                img.Save(ms, ImageFormat.Png);
                // The position is moved back to 0 after writing, so the decoder reads the stream
                // from its start.
                ms.Position = 0;

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;

                // Set the CacheOption property to OnLoad 
                // to destroy the stream after function done. Object life time could not over outer stream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;

                bitmapImage.EndInit();

                return bitmapImage;
            }
        }


        public static BitmapImage LoadImage(string filepath)
        {
            // Only the empty string gets the placeholder; a missing file or another bad path still
            // reaches the Uri constructor.
            if(filepath == "")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Image/im_lost@2x.png"));
            }
            return new BitmapImage(new Uri(filepath));
        }
    }
}
