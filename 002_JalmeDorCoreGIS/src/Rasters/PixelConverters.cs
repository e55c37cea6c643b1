using SkiaSharp;
using System;

namespace JalmeDor.Core.GIS.Rasters
{
  /// <summary>
  /// Provides utilities to edit pixels inside SKBitmap
  /// </summary>
  public static class PixelConverters
  {
    /// <summary>
    /// Copies pixels from an SKBitmap into a managed int array for fast manipulation.
    /// </summary>
    public static int[] CopyBitmapPixelsToIntArray(SKBitmap bitmap)
    {
      // Assumes 4-byte pixels and rows with no padding. Width*Height ints are read straight from
      // the pixel buffer.
      IntPtr ptr = bitmap.GetPixels();
      int[] pixels = new int[bitmap.Width * bitmap.Height];
      System.Runtime.InteropServices.Marshal.Copy(ptr, pixels, 0, pixels.Length);

      return pixels;
    }

    /// <summary>
    /// Updates an SKBitmap with pixel data from a managed int array.
    /// </summary>
    public static void UpdateBitmapFromIntArray(SKBitmap bitmap, int[] pixels)
    {
      IntPtr bitmapPointer = bitmap.GetPixels();
      // Writes pixels.Length ints from the start of the buffer. The array must not be larger than
      // the bitmap's pixel memory.
      System.Runtime.InteropServices.Marshal.Copy(pixels, 0, bitmapPointer, pixels.Length);
    }
  }

}
