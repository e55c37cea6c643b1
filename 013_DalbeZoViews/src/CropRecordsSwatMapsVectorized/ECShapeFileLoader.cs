using Microsoft.Extensions.Logging;
using CropRecordsClientDB.Files;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.GIS;
using System.Drawing;
using System.IO;
using System;
using System.Windows.Forms;
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// Load the EC ShapeFile
    /// </summary>
    [SRDISingleton]
    public class ECShapeFileLoader
        {
        ILogger<ECShapeFileLoader> _logger;

        public ECShapeFileLoader(ILogger<ECShapeFileLoader> logger) 
        {
            _logger = logger;
        }

        // Load the ECShapeFile
        public ShapeFile LoadShapeFile(string shapeFile, string UTMZone="")
        {
            FilePathApp path = new FilePathApp(shapeFile);
            byte[] bytes = new CRFileIO().ReadAllBytes(path);
            ShapeFile shape = new ShapeFile();

            // pass the bytes to the ShapeFile
            shape.SetBytes(ref bytes);

            // Are EC UTM Zone supplied?
            if(string.IsNullOrEmpty(UTMZone) == false)
            {
                // The first two characters are read as the zone number, so "13U" gives zone 13; a
                // letter must follow or loading throws.
                shape.SetVerisUTMZone(Convert.ToInt32(UTMZone.Substring(0,2)));

                if(UTMZone.Length > 2 && Char.IsLetter(UTMZone[2]))
                {
                    shape.SetVerisUTMZoneLetter(Convert.ToString(UTMZone[2]));
                }
                else
                {
                    string errMsg = "SWAT MAPS ERROR: LoadShapeFile: Zone Letter was not supplied. You need to supply a zone letter with the zone to convert this to GPS Lat/Long. e.g. 13U";
                    _logger?.LogError(errMsg);
                    throw new Exception(errMsg);
                }

            }

            // GETS The DBase File
            string dbfFilePath = Path.GetDirectoryName(shapeFile) + "\\" + Path.GetFileNameWithoutExtension(shapeFile) + ".dbf";
            // The .dbf is optional and must share the shape file's folder and base name, e.g.
            // field.shp pairs with field.dbf.
            if(File.Exists(dbfFilePath))
            {
                byte[] bytesDBF = File.ReadAllBytes(dbfFilePath);
                shape.SetDBF(ref bytesDBF);
            }

            // Convert To a grid and save the grids
            GridSaver1.SaveGrid(ECShapeFileToGridConverter.GetShallowGrid(shape), true, Path.GetDirectoryName(shapeFile) + "\\EC ShallowG.grd", false);
            GridSaver1.SaveGrid(ECShapeFileToGridConverter.GetDeepGrid(shape), true, Path.GetDirectoryName(shapeFile) + "\\EC DeepG.grd", false);

            return shape;
        }
    }

    public static class GridSaver1
    {
        /// <summary>
        /// Save the grid
        /// </summary>
        /// <param name="suppliedGrid">The Grid</param>
        /// <param name="enabled">Whether Enabled</param>
        /// <param name="filename">filename</param>
        /// <param name="warnOverwrite">Do we give the user an option to overwrite the file</param>
        public static void SaveGrid(this Grid suppliedGrid, bool enabled, string filename, bool warnOverwrite)
        {
            // A disabled save returns before any file or dialog work.
            if (!enabled) return;

            // Overwriting goes ahead only when the user answers Yes.
            GridSaver.SaveGrid(suppliedGrid, filename, warnOverwrite,
                fileName => MessageBox.Show("File " + fileName + " exists. Do you want to overwrite?", "File Exists", MessageBoxButtons.YesNo) == DialogResult.Yes,
                warning => MessageBox.Show(warning),
                true);
        }
    }

    public static class Grid_Manager
    {
        /// <summary>
        /// Creates a bitmap from a grid. Bitmap conains a monochrome gray by projecting the vallues of the grid to 0-255
        /// </summary>
        /// <param name="g2">grid</param>
        /// <returns></returns>
        public static Bitmap CreateBitMapFromGrid(this Grid g2)
        {
            Grid grid;

            int width;
            int height;

            width = g2.XCols;
            height = g2.YRows;

            // create bitmap
            var g = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);


            // if grid is full type
            if (g2.GridTypeFull)
            {
                grid = ObjectCopier.Clone(g2);

                grid = GridCloner.Clone(g2);
            }
            else
            {
                // if sparse, convert to full
                grid = CropRecordsPCL.GIS.SurferGrid.GridSparseToFullConverter.CloneAndConvertSparseGridToFull(g2);
            }

            // update value lo and hi extrema
            CropRecordsPCL.GIS.SurferGrid.GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);


            // The pixel planes are sized from the full copy, which is the grid the points come
            // from.
            width = grid.XCols;
            height = grid.YRows;


            // Planes are row-major, index = y * XCols + x, and are copied into the bitmap row by
            // row below.
            byte[] red = new byte[width * height];
            byte[] green = new byte[width * height];
            byte[] blue = new byte[width * height];

            // Null-valued points become white; all others are gray, scaled from ValueLow (black)
            // to ValueHigh (white).
            System.Threading.Tasks.Parallel.ForEach(grid.Points, p =>
            {
                // if grid point's value is a null value
                if (p.Value == grid.NullValueFloat)
                {
                    // set color to white
                    int bitmapIndex = CalcBitmapIndex(p.XPos, p.YPos, grid.XCols, grid.YRows);       // calculate index

                    red[bitmapIndex] = 255;
                    green[bitmapIndex] = 255;
                    blue[bitmapIndex] = 255;
                }
                else
                {
                    double scaleFactor;
                    double shiftedValue = p.Value - grid.ValueLow;
                    Byte pixel;

                    // Check to see if grid was blank.
                    if (grid.ValueHigh - grid.ValueLow == 0
                        || Double.IsNaN(p.Value))
                    {
                        // A flat grid would divide by zero, and NaN cannot be scaled, so both get
                        // mid gray 128.
                        pixel = Convert.ToByte(128);
                    }
                    else
                    {
                        scaleFactor = (grid.ValueHigh - grid.ValueLow);
                        double shiftAndScale = shiftedValue / scaleFactor;
                        double pixelValueFactor = 255.0;
                        // With ValueLow 10 and ValueHigh 30, a value of 20 gives 0.5 * 255 =
                        // 127.5; Math.Round rounds half to even, giving 128.
                        pixel = Convert.ToByte(Math.Round(shiftAndScale * pixelValueFactor, 0));
                    }

                    int bitmapIndex = CalcBitmapIndex(p.XPos, p.YPos, grid.XCols, grid.YRows);       // calculate index

                    red[bitmapIndex] = pixel;
                    green[bitmapIndex] = pixel;
                    blue[bitmapIndex] = pixel;
                }
            
            });

            // Lock the bitmap's bits.
            Rectangle rect = new Rectangle(0, 0, width, height);

            // The bits stay locked until UnlockBits; the bitmap must not be drawn before then.
            System.Drawing.Imaging.BitmapData bmpData = g.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, g.PixelFormat);

            // Rows are padded to a multiple of four bytes, e.g. width 5 uses 15 bytes in a 16-byte
            // stride, so 1 byte is skipped per row.
            int i = bmpData.Stride - 3 * width;


            unsafe
            {
                // Create pointer to the first pixel locked
                byte* ptr = (byte*)bmpData.Scan0;     // Pointer to Band 1

                for (int row = 0; row < height; row++)
                {
                    for (int column = 0; column < width; column++)
                    {
                        // Format24bppRgb stores each pixel as blue, green, red, hence offset 2
                        // holds red and offset 0 holds blue.
                        int index = row * width + column;

                        // Directly inject RGB bytes into the pointer
                        ptr[2] = red[index];       // Red
                        ptr[1] = green[index];     // Green
                        ptr[0] = blue[index];      // Blue

                        // Move to next pixel
                        ptr += 3;
                    }

                    ptr += i;
                }
            }

            // Unlock the bits.
            g.UnlockBits(bmpData);

            return g;
        }

        /// <summary>
        /// Calculates the 1-d array index position for a row column query
        /// </summary>
        /// <param name="xPos">x-index</param>
        /// <param name="yPos">y-index</param>
        /// <param name="columns">Columns</param>
        /// <param name="rows">YRows</param>
        /// <returns>Position in a 1-d array</returns>

        public static int CalcBitmapIndex(int xPos, int yPos, int columns, int rows)
        {
            // Row-major: x 3, y 2 in a 10-column grid gives 2 * 10 + 3 = 23.
            return ((yPos * columns) + xPos);
        }
    }
}
