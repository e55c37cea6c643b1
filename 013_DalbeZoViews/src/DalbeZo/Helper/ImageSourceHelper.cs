/*
 * Turns GDI+ bitmaps, resource or icon URIs and downloaded bytes into WPF image sources, and loads
 * GDI+ images from URLs. For downloads, LoadBitmapSourceFromURI fetches the bytes and passes them
 * to the Skia path. That path reads the encoded origin, decodes, corrects orientation and copies
 * the pixels into a WriteableBitmap. The GDI+ path instead reads the orientation tag with
 * GetImageRotation and maps its value to WPF transforms in ApplyOrientation. The URL loaders other
 * than LoadRawImageFromURI log failures and return null.
 */
using FluentAssertions;
using Newtonsoft.Json.Linq;
using NLog;
using SkiaSharp;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static CropRecordsPCL.Helper.SkiaSharp.SKResizeHelper;

namespace DalbeZo.Helper
{
    public class ImageSourceHelper
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        [SuppressMessage("Style", "IDE0058:Expression value is never used")]
        public static BitmapImage Convert(System.Drawing.Bitmap src)
        {
            BitmapImage bitmapImage = null;
            using (var ms = new MemoryStream())
            {
                // Saving as BMP gives WPF an encoded stream it can decode, and rewinding lets
                // BitmapImage read it from the start.
                src.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                ms.Seek(0, SeekOrigin.Begin);
                bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                // OnLoad makes EndInit read the whole stream at once, which is required because
                // the MemoryStream is disposed when the using block ends.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                // Freezing makes the image read-only, so it can be used from threads other than
                // the one that created it.
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }

        public static BitmapImage GetResourceBitmap(string uriString)
        {
            BitmapImage myBitmapImage = new BitmapImage();
            myBitmapImage.BeginInit();
            // The string must be an absolute URI, because new Uri throws on a relative one.
            myBitmapImage.UriSource = new Uri(uriString);
            myBitmapImage.EndInit();
            return myBitmapImage;
        }

        public static BitmapFrame GetIconLowestRes(string uriString)
        {
            IconBitmapDecoder ibd = new IconBitmapDecoder(new Uri(uriString), BitmapCreateOptions.None, BitmapCacheOption.Default);
            // Only the decoder's first frame is returned, and any other frames in the icon are
            // ignored.
            return ibd.Frames[0];
        }

        public static BitmapSource LoadBitmapSourceFromURI(string uri)
        {
            BitmapSource temp = null;
            try
            {
                var data = new byte[0];
                using (var wc = new WebClient())
                {
                    // The download is synchronous and blocks the calling thread until all bytes
                    // arrive.
                    data = wc.DownloadData(uri);
                }

                temp = ApplyImageRotationAndGetBitmapSourceSkia(data);
            }
            catch (Exception ex)
            {
                // Any failure, including a download error or an image that cannot be decoded, is
                // logged, and the method returns null.
                logger.Log(LogLevel.Error, ex);
            }
            return temp;
        }

        [Obsolete("DONT USE BROKEN IN 24H2")]
        private static BitmapSource ApplyImageRotationAndGetBitmapSource(System.Drawing.Image image)
        {
            // Orientation is read from the GDI+ image before conversion, because the BMP round
            // trip does not carry the property items.
            var rotation = GetImageRotation(image);
            BitmapSource returnImage = ImageToBitmapImage(image);

            returnImage = ApplyOrientation(returnImage, rotation);

            return returnImage;
        }

        private static BitmapSource ApplyImageRotationAndGetBitmapSourceSkia(byte[] imageBytes)
        {
            using var codec = SKCodec.Create(new SKMemoryStream(imageBytes));
            // The origin is taken from the codec before decoding and is passed to
            // CorrectOrientation afterwards.
            var origin = codec.EncodedOrigin;

            using var bitmap = SKBitmap.Decode(codec);
            // This assertion throws when decoding fails, and LoadBitmapSourceFromURI catches that
            // and returns null.
            bitmap.Should().NotBeNull();

            using var rotatedBitmap = bitmap.CorrectOrientation(origin);
            //convert to writeableBitmap
            var writeableBitmap = new WriteableBitmap(rotatedBitmap.Width, rotatedBitmap.Height, 96, 96, PixelFormats.Bgra32, null);
            // The back buffer may only be written between Lock and Unlock, and the dirty rectangle
            // covers the whole image so WPF redraws every pixel.
            writeableBitmap.Lock();
            var pixels = rotatedBitmap.Bytes;
            Marshal.Copy(pixels, 0, writeableBitmap.BackBuffer, pixels.Length);
            writeableBitmap.AddDirtyRect(new Int32Rect(0, 0, rotatedBitmap.Width, rotatedBitmap.Height));
            writeableBitmap.Unlock();
            return writeableBitmap;
        }

        public static System.Drawing.Image LoadRawImageFromURI(string uri)
        {
            System.Drawing.Image img;
            using (var wc = new WebClient())
            {
                // Download and decoding exceptions are not caught here and reach the caller.
                img = System.Drawing.Image.FromStream(wc.OpenRead(uri));
            }
            return img;
        }

        public static async Task<System.Drawing.Image> LoadRawImageFromURIAsync(string uri)
        {
            using HttpClient httpClient = new();
            try
            {
                byte[] imageBytes = await httpClient.GetByteArrayAsync(uri);
                using (var ms = new MemoryStream(imageBytes))
                {
                    using (var img = System.Drawing.Image.FromStream(ms))
                    {
                        // Copying into a new Bitmap frees the result from the MemoryStream and the
                        // source image, which are both disposed when the using blocks end, since
                        // an image built by FromStream needs its stream to stay open.
                        return new System.Drawing.Bitmap(img);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and null stands for any failure.
                logger.Error($"Error loading image from {uri}: {ex.Message}");
                return null;
            }
        }

        public static int GetImageRotation(System.Drawing.Image x)
        {
            // -1 marks a missing orientation tag, and ApplyOrientation treats it, like 0 and 1, as
            // no change.
            var rotation = -1;
            //this seems to work with all images we've encountered, but its not the only way to store exif data
            //see https://stackoverflow.com/questions/6222641/c-sharp-loading-asynchronously-a-large-number-of-images-into-a-wpf-canvas-is-ve/6223492#6223492
            //for details or using other data formats
            foreach (var prop in x.PropertyItems)
            {
                // only modify it if the rotation tag present
                if (prop.Id == 274)
                {
                    // The first two bytes of the value are read as a 16-bit integer in the
                    // machine's byte order; for example, a stored orientation of 6 yields 6, and
                    // if the tag appears twice the last one wins.
                    rotation = BitConverter.ToInt16(prop.Value, 0);
                }
            }
            return rotation;
        }

        [Obsolete("DONT USE BROKEN IN 24H2")]
        public static BitmapImage ImageToBitmapImage(System.Drawing.Image image)
        {
            using var ms = new MemoryStream();
            // This is the same BMP round trip as Convert, but the result is not frozen, so it
            // stays tied to the thread that created it.
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            ms.Seek(0, SeekOrigin.Begin);
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.StreamSource = ms;
            bi.EndInit();
            return bi;
        }

        [Obsolete("DONT USE BROKEN IN 24H2")]
        public static BitmapSource ApplyOrientation(BitmapSource bitmap, int rotation)
        {
            // no need to rotate
            if (rotation < 2)
            {
                // Values below 2 include the -1 that GetImageRotation returns when no tag exists,
                // so untagged images pass through unchanged.
                return bitmap;
            }

            // flip horizontal
            if (rotation == 2)
            {
                return new TransformedBitmap(bitmap, new ScaleTransform(-1, 1));
            }

            // rotate 180
            if (rotation == 3)
            {
                return new TransformedBitmap(bitmap, new RotateTransform(-180));
            }

            // flip vertical
            if (rotation == 4)
            {
                return new TransformedBitmap(bitmap, new ScaleTransform(1, -1));
            }

            // transpose - rotate 90 + flip vertical
            if (rotation == 5)
            {
                // The inner transform applies first: the image is flipped vertically, then the
                // flipped result is rotated.
                return new TransformedBitmap(
                    new TransformedBitmap(bitmap, new ScaleTransform(1, -1)),
                    new RotateTransform(-90));
            }

            // rotate 90
            if (rotation == 6)
            {
                // Positive WPF angles turn clockwise, so -270 gives the same quarter turn
                // clockwise as +90.
                return new TransformedBitmap(bitmap, new RotateTransform(-270));
            }

            // transverse - rotate 90 + flip horizontal
            if (rotation == 7)
            {
                return new TransformedBitmap(
                    new TransformedBitmap(bitmap, new ScaleTransform(-1, 1)),
                    new RotateTransform(-90));
            }

            // rotate 270
            if (rotation == 8)
            {
                // -90 is a quarter turn counterclockwise, the opposite of case 6.
                return new TransformedBitmap(bitmap, new RotateTransform(-90));
            }

            // don't know what to do, return the basic image
            return bitmap;
        }
    }
}
