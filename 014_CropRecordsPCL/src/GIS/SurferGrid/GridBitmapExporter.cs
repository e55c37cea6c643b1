/*
 * Renders a grid as a grayscale bitmap. Null cells are painted white, and every other cell is
 * scaled linearly between the grid's low and high values. The grid is first turned into a full
 * copy, with sparse grids converted, and its value range is refreshed on that copy. Points are
 * then written into flat per-channel byte arrays in parallel, and the arrays are copied row by row
 * into the locked bitmap memory.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridBitmapExporter
{
    public static unsafe Bitmap CreateBlackAndWhiteBitmapFromGrid(Grid g2)
    {

        int width = g2.XCols;
        int height = g2.YRows;
        Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);

        bmp.MakeTransparent(Color.White);

        // The range update below runs on g, not on the caller's g2. The point loop needs g to be
        // full so that it reaches every cell.
        Grid g;
        if (g2.GridTypeFull)
        { g = GridCloner.Clone(g2); }
        else
        { g = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(g2); }

        GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(g);

        width = g.XCols;
        height = g.YRows;

        var red = new byte[width * height];
        var green = new byte[width * height];
        var blue = new byte[width * height];


        Parallel.ForEach(g.Points, p =>
            {
                if (p.Value == g.NullValueFloat)
                {
                    var index = CalcBitmapIndex(p.XPos, p.YPos, g.XCols, g.YRows);
                    red[index] = 255;
                    green[index] = 255;
                    blue[index] = 255;
                }
                else
                {
                    var temp = p.Value - g.ValueLow;
                    double ratio;
                    // A flat grid (high equals low) or a NaN value gets mid-gray 128, which avoids
                    // dividing by zero. Otherwise, with low 10, high 20 and value 15, the ratio is
                    // 0.5 * 255 = 127.5, and Math.Round's default banker's rounding turns that
                    // into 128. A value outside low..high gives a ratio outside 0–255, and
                    // Convert.ToByte throws.
                    if (g.ValueHigh - g.ValueLow == 0 || double.IsNaN(p.Value))
                    {
                        ratio = 128;
                    }
                    else
                    {
                        ratio = (double)(g.ValueHigh - g.ValueLow);
                        ratio = (double)temp / (double)ratio;
                        ratio *= 255;
                    }
                    byte b = Convert.ToByte(Math.Round(ratio, 0));
                    var index = CalcBitmapIndex(p.XPos, p.YPos, g.XCols, g.YRows);
                    red[index] = b;
                    green[index] = b;
                    blue[index] = b;
                }
            }
        );

        //color the image
        // Lock the bitmap's bits as 24bpp, the layout written below; MakeTransparent has made the
        // bitmap itself 32bpp ARGB, and GDI+ converts the bits back to that on unlock.
        Rectangle rect = new Rectangle(0, 0, width, height);
        BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
        // Each scanline's stride is rounded up to a multiple of 4 bytes. For a width of 5, that is
        // 15 bytes of pixels plus 1 byte of padding skipped at the end of each row.
        int padding = bmpData.Stride - (3 * width);
        byte* ptr = (byte*)bmpData.Scan0;
        for (int ry = 0; ry < height; ry++)
        {
            for (int rx = 0; rx < width; rx++)
            {
                // 24bpp memory stores each pixel as blue, green, red, so red goes into the third
                // byte.
                ptr[2] = red[ry * width + rx];
                ptr[1] = green[ry * width + rx];
                ptr[0] = blue[ry * width + rx];
                ptr += 3;
            }
            ptr += padding;
        }

        // Unlock the bits.  
        bmp.UnlockBits(bmpData);


        return bmp;
    }

    /// <summary>
    /// The index is row-major with YPos as the row, so YPos 0 lands on the bitmap's top scanline.
    /// For example, with 100 columns, x=3 and y=2 give index 203.
    /// </summary>
    private static int CalcBitmapIndex(int xPos, int yPos, int columns, int rows)
    {
        return (yPos * columns) + xPos;
    }


}
