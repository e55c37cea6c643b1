/*
 * Turns SkiaSharp bitmaps, color arrays and GrdFile grids into Raster and GeoRaster objects whose
 * cells are held in one flat array, row after row. The color paths copy each pixel as it is or
 * split its channels into cell fields, and the public wrappers hand their arrays to shared private
 * helpers. The grid paths read the values either through CreateGridArray, indexed as [column,
 * row], or from the flat map. They store cell (row, column) at row * Nx + column, so with Nx = 4,
 * row 2, column 1 lands at index 9. Each GeoRaster gets the grid bounds in the order Yhi, Ylo,
 * Xlo, Xhi, and no method keeps state between calls.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Models.Rasters;
using SkiaSharp;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;
using System;
using JalmeDor.Core.GIS.Models.Hydrogrids;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.Rasters
{
    public static class RasterBuilders
    {
        public static Raster<SKColor> FromBitmap(SKBitmap bitmap)
        {
            // The array is sized from the bitmap's dimensions, so CopyTo throws if Pixels holds
            // more than Width * Height entries.
            var cells = new SKColor[bitmap.Width * bitmap.Height];
            bitmap.Pixels.CopyTo(cells, 0);

            return new Raster<SKColor>(cells, bitmap.Width, bitmap.Height);
        }


        public static Raster<SKColor> FromSKColors(SKColor[] sKColors, int width, int height)
        {
            // The array is sized from width * height rather than from the input. A longer input
            // makes CopyTo throw, and a shorter one leaves the trailing cells at default(SKColor),
            // which is all channels zero.
            var cells = new SKColor[width * height];
            sKColors.CopyTo(cells, 0);

            return new Raster<SKColor>(cells, width, height);
        }



        public static Raster<PolygridCell> FromBitmapAsPolygrid(SKBitmap bitmap)
        {
            // Both polygrid entry points share one helper, so a bitmap and an existing color
            // raster are unpacked the same way.
            return FromSKColorsToRaster(bitmap.Pixels, bitmap.Width, bitmap.Height);
        }

        public static Raster<PolygridCell> FromSKColorRasterAsPolygrid(Raster<SKColor> raster)
        {
            return FromSKColorsToRaster(raster.Cells, raster.Width, raster.Height);
        }

        private static Raster<PolygridCell> FromSKColorsToRaster(SKColor[] skColors, int width, int height)
        {
            // The cell count follows the color array, not width * height, and the two are not
            // compared here.
            var cells = new PolygridCell[skColors.Length];

            for (int cellIndex = 0; cellIndex < skColors.Length; cellIndex++)
            {
                SKColor color = skColors[cellIndex];
                // Red, green and blue go into the cell one to one, and alpha is dropped.
                cells[cellIndex] = new PolygridCell(color.Red, color.Green, color.Blue);
            }

            return new Raster<PolygridCell>(cells, width, height);
        }

        /* SWAT+ ZoneID Raster */
        public static Raster<SpatialPartitioningCell<Models.Identifiers.ZoneID>> BuildFromColorRasterAsPartitionedZoneIDRaster(Raster<SKColor> raster)
        {
            // The wrapper only passes the raster's array and dimensions on, so the new raster has
            // the same size.
            return BuildFromSKColorsAsPartitionedZoneIDRaster(raster.Cells, raster.Width, raster.Height);
        }

        private static Raster<SpatialPartitioningCell<Models.Identifiers.ZoneID>> BuildFromSKColorsAsPartitionedZoneIDRaster(SKColor[] skColors, int width, int height)
        {
            var cells = new SpatialPartitioningCell<Models.Identifiers.ZoneID>[skColors.Length];

            for (int cellIndex = 0; cellIndex < skColors.Length; cellIndex++)
            {
                SKColor color = skColors[cellIndex];
                // Red becomes the ZoneID and blue goes into the last constructor argument. The two
                // middle arguments are always zero, and green and alpha are not read.
                cells[cellIndex] = new SpatialPartitioningCell<Models.Identifiers.ZoneID>(new Models.Identifiers.ZoneID(color.Red), 0, 0, color.Blue);
            }

            return new Raster<SpatialPartitioningCell<Models.Identifiers.ZoneID>>(cells, width, height);
        }

        /* Landform */
        public static GeoRaster<PolygridCell> FromWatershedGridAsPolygridCellGeoRaster(GrdFile grdFile)
        {
            // The second argument is true only when Yres is negative, so the row order handed back
            // depends on the sign of the vertical resolution.
            float[,] flippedData = grdFile.CreateGridArray(0, grdFile.Yres < 0);

            PolygridCell[] cells = new PolygridCell[grdFile.Nx * grdFile.Ny];

            for (int rowIndex = 0; rowIndex < grdFile.Ny; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < grdFile.Nx; columnIndex++)
                {
                    // The cast truncates toward zero, so 3.7 becomes landform 3.
                    uint landFormValue = (uint)flippedData[columnIndex, rowIndex];
                    // The landform value is stored in the Green value of the PolygridCell.
                    cells[rowIndex * grdFile.Nx + columnIndex] = new PolygridCell(0, landFormValue, 0);
                }
            }

            return new GeoRaster<PolygridCell>(new Raster<PolygridCell>(cells, grdFile.Nx, grdFile.Ny),
                                               grdFile.Yhi, grdFile.Ylo, grdFile.Xlo, grdFile.Xhi);
        }

        /// <summary>
        /// This uses the same read and cast as the polygrid version above, but puts the value into
        /// the first HydrogridCell field and sets the second to zero.
        /// </summary>
        public static GeoRaster<HydrogridCell> FromWatershedGridAsWatershedLandFormCellGeoRaster(GrdFile grdFile)
        {
            float[,] flippedData = grdFile.CreateGridArray(0, grdFile.Yres < 0);

            HydrogridCell[] cells = new HydrogridCell[grdFile.Nx * grdFile.Ny];

            for (int rowIndex = 0; rowIndex < grdFile.Ny; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < grdFile.Nx; columnIndex++)
                {
                    uint landFormValue = (uint)flippedData[columnIndex, rowIndex];
                    cells[rowIndex * grdFile.Nx + columnIndex] = new HydrogridCell(landFormValue, 0);
                }
            }

            return new GeoRaster<HydrogridCell>(new Raster<HydrogridCell>(cells, grdFile.Nx, grdFile.Ny),
                                                grdFile.Yhi, grdFile.Ylo, grdFile.Xlo, grdFile.Xhi);

        }

        /// <summary>
        /// With no converter given, each float is truncated to uint, so 12.9 becomes 12.
        /// </summary>
        public static GeoRaster<uint> ToUintGeoRaster(this GrdFile grdFile, Func<float, uint>? convertValueToUint = null)
		{
            if(convertValueToUint == null)
            {
				convertValueToUint = value => (uint)value;
			}

            float[,] flippedData = grdFile.CreateGridArray(0, grdFile.Yres < 0);

            uint[] cells = new uint[grdFile.Nx * grdFile.Ny];

            for (int rowIndex = 0; rowIndex < grdFile.Ny; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < grdFile.Nx; columnIndex++)
                {
                    cells[rowIndex * grdFile.Nx + columnIndex] = convertValueToUint(flippedData[columnIndex, rowIndex]);
                }
            }

            return new GeoRaster<uint>(new Raster<uint>(cells, grdFile.Nx, grdFile.Ny),
                                               grdFile.Yhi, grdFile.Ylo, grdFile.Xlo, grdFile.Xhi);
		}

        /// <summary>
        /// This goes through ToGeoRaster, so rows are always reversed and null values are
        /// normalized before the converter sees them. This holds whatever the sign of Yres.
        /// </summary>
        public static GeoRaster<uint> ToUintGeoRasterAlwaysFlipped(this GrdFile grdFile, Func<float, uint>? convertValueToUint = null)
		{
			if(convertValueToUint == null)
			{
				convertValueToUint = value => (uint)value;
			}

			GeoRaster<float> floatRaster = grdFile.ToGeoRaster();

            float[] cellArr = floatRaster.Raster.Cells;
            uint[] cells = new uint[cellArr.Length];

            for (int cellIndex = 0; cellIndex < cellArr.Length; cellIndex++)
            {
                cells[cellIndex] = convertValueToUint(cellArr[cellIndex]);
            }

            // Width and height come from the float raster, which took them from Nx and Ny.
            return new GeoRaster<uint>(new Raster<uint>(cells, floatRaster.Raster.Width, floatRaster.Raster.Height),
                                               grdFile.Yhi, grdFile.Ylo, grdFile.Xlo, grdFile.Xhi);
		}

		/// <summary>
		/// This keeps the float values unchanged, and rows are reordered only when Yres is
		/// negative, as in the uint variant.
		/// </summary>
		public static GeoRaster<float> ToFloatGeoRaster(this GrdFile grdFile)
        {
            float[,] flippedData = grdFile.CreateGridArray(0, grdFile.Yres < 0);

            float[] cells = new float[grdFile.Nx * grdFile.Ny];

            for (int rowIndex = 0; rowIndex < grdFile.Ny; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < grdFile.Nx; columnIndex++)
                {
                    cells[rowIndex * grdFile.Nx + columnIndex] = flippedData[columnIndex, rowIndex];
                }
            }

            return new GeoRaster<float>(new Raster<float>(cells, grdFile.Nx, grdFile.Ny),
                                               grdFile.Yhi, grdFile.Ylo, grdFile.Xlo, grdFile.Xhi);

        }
        public static GeoRaster<float> ToFloatGeoRaster2(this GrdFile grdFile)
        {
            // The flag is fixed at false here, so the sign of Yres does not affect the row order.
            float[,] flippedData = grdFile.CreateGridArray(0, false);

            float[] cells = new float[grdFile.Nx * grdFile.Ny];

            for (int rowIndex = 0; rowIndex < grdFile.Ny; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < grdFile.Nx; columnIndex++)
                {
                    cells[rowIndex * grdFile.Nx + columnIndex] = flippedData[columnIndex, rowIndex];
                }
            }

            return new GeoRaster<float>(new Raster<float>(cells, grdFile.Nx, grdFile.Ny),
                                               grdFile.Yhi, grdFile.Ylo, grdFile.Xlo, grdFile.Xhi);

        }

        /// <summary>
        /// Avoids the call to CreateGridArray used in the other methods, which allocates a two-dimensional copy of the data.
        /// Copies the map values row by row in reverse order (flipping the raster vertically)
        /// and normalizes the null values of every cell.
        /// </summary>
        public static GeoRaster<float> ToGeoRaster(this GrdFile grdFile)
        {
            // make a copy of the flat array of data
            int width = grdFile.Nx;
            // This must match the number of rows in the map values, because the flip below reads
            // height rows of width floats each.
            int height = grdFile.Ny;

            // The destination has the same length as the source, so any values past width * height
            // stay zero.
            float[] flat = grdFile.Map.GetMapValues();
            float[] mapData = new float[flat.Length];

            // Row length in bytes (4 bytes per float), used to copy and flip
            int rowLenWithStride = width * 4;
            // Buffer.BlockCopy counts offsets in bytes, so each offset is a row index times width
            // * 4. With width 3 and height 2, source bytes 0 to 11 (row 0) go to offset 12 (row
            // 1), and row 1 goes to offset 0.
            for (int r = 0; r < height; r++)
            {
                int srcOff = r * rowLenWithStride;
                int dstOff = (height - 1 - r) * rowLenWithStride;
                Buffer.BlockCopy(flat, srcOff, mapData, dstOff, rowLenWithStride);
            }

            // Normalize the null values
            for (int i = 0; i < mapData.Length; i++)
            {
                // Normalization runs after the flip, so the result is already in its final row
                // order.
                mapData[i] = NullNormalizer.Normalize(mapData[i]);
            }

            return new GeoRaster<float>(new Raster<float>(mapData, width, height),
                                        grdFile.Yhi, grdFile.Ylo, grdFile.Xlo, grdFile.Xhi);
        }
    }
}
