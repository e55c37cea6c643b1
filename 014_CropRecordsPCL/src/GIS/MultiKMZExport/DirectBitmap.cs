/*
 * Wraps a managed int array as the pixel memory of a GDI+ bitmap, so writes through SetPixel or
 * Bits show up in Bitmap without copying. The array stays pinned until Dispose releases both.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class DirectBitmap : IDisposable
{
    public DirectBitmap(int width, int height)
    {
        Width = width;
        Height = height;
        Bits = new int[width * height];
        // Pinning keeps the array at a fixed address, which the bitmap reads through a raw
        // pointer. The stride of width * 4 matches one int per pixel.
        BitsHandle = GCHandle.Alloc(Bits, GCHandleType.Pinned);

        Bitmap = new Bitmap(width, height, width * 4, PixelFormat.Format32bppPArgb, BitsHandle.AddrOfPinnedObject());
    }

    public Bitmap Bitmap { get; set; }
    public int[] Bits { get; }
    public bool Disposed { get; private set; }
    public int Height { get; }
    public int Width { get; }

    protected GCHandle BitsHandle { get; }

    public void SetPixel(int x, int y, Color colour)
    {
        // Row-major index: in a 10-wide bitmap, (3, 2) maps to 3 + 2*10 = 23.
        var index = x + (y*Width);
        var col = colour.ToArgb();

        Bits[index] = col;
    }

    public Color GetPixel(int x, int y)
    {
        var index = x + (y*Width);
        var col = Bits[index];
        var result = Color.FromArgb(col);

        return result;
    }

    public void Dispose()
    {
        // Repeated calls return here, so the handle is freed only once.
        if(Disposed) return;
        Disposed = true;
        // The bitmap is disposed before the handle is freed because it still points into the
        // pinned array.
        Bitmap.Dispose();
        BitsHandle.Free();
    }
}
