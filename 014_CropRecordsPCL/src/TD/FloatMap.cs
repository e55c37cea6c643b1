using CropRecordsPCL.GIS;
using SkiaSharp;
using System;

namespace CropRecordsPCL.TD
{
    /// <summary>
    /// Row-major grid of floats, width × height, where NaN marks a cell with no value.
    /// </summary>
    public class FloatMap : IDisposable
    {
        private readonly int _height;
        private readonly int _width;
        private bool _isDisposed;

        public FloatMap(int width, int height)
        {
            _width = width;
            _height = height;
            _mapValues = new float[width * height];
        }
        /// <summary>
        /// Uses the given array as is, with no copy and no check that its length is width × height.
        /// </summary>
        public FloatMap(int width, int height, float[] mapValues)
        {
            _width = width;
            _height = height;
            _mapValues = mapValues;
        }

        /// <summary>
        /// Copies raw bytes into the float array; mapValues.Length must not exceed width × height ×
        /// 4 bytes.
        /// </summary>
        public FloatMap(int width, int height, byte[] mapValues) : this(width, height)
        {
            Buffer.BlockCopy(mapValues, 0, _mapValues, 0, mapValues.Length);

        }

        public int Width
        {
            get { return _width; }
        }

        public int Height
        {
            get { return _height; }
        }

        float[] _mapValues;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the live array, so changes made by the caller change this map.
        /// </summary>
        public float[] GetMapValues()
        {
            return _mapValues;
        }

        /// <summary>
        /// Changes values in place; NaN cells stay NaN and equal unit names do nothing.
        /// </summary>
        public void ConvertUnits(string fromUnit, string toUnit)
        {
            if (fromUnit != toUnit)
            {
                for (int i = 0; i < _mapValues.Length; i++)
                {
                    if (!float.IsNaN(_mapValues[i]))
                    {
                        _mapValues[i] = (float)CropRecordsPCL.Helper.UnitConversion.ConvertUnits(_mapValues[i], fromUnit, toUnit);
                    }
                }
            }
        }

        /// <summary>
        /// The process of decreasing the resolution of an image or map
        ///   The whole idea of downsampling is that we are removing some pixels/cells from our image.
        /// </summary>
        /// <param name="downsampleFactor">Indicates the step across the FloatMap</param>
        /// <param name="downsampleMode">
        ///  Point: uses the first non null value found in an area defined by the downsampleFactor
        ///  Sum: Sum all the non null values in and area defined by the downsampleFactor
        /// </param>
        /// <returns></returns>
        public FloatMap DownSample(int downsampleFactor, DownSampleMode downsampleMode)
        {
            // Rounds up so partial blocks at the edge still get a cell; width 10 with factor 3
            // gives 4 columns.
            var downsampledWidth = (int)Math.Ceiling((float)_width / downsampleFactor);
            var downsampledHeight = (int)Math.Ceiling((float)_height / downsampleFactor);
            var downsampledMapValues = new float[downsampledWidth * downsampledHeight];

            // Initialize downsampled values to NaN
            for (var i = 0; i < downsampledMapValues.Length; i++)
            {
                downsampledMapValues[i] = float.NaN;
            }

            for (var x = 0; x < _width; x += downsampleFactor)
            {
                for (var y = 0; y < _height; y += downsampleFactor)
                {
                    float sum = 0f;
                    var validCount = 0;

                    // Point mode stops at the first non-NaN cell, scanning columns left to right
                    // and each column top to bottom.
                    for (var dx = 0; dx < downsampleFactor; dx++)
                    {
                        var currentX = x + dx;

                        for (var dy = 0; dy < downsampleFactor; dy++)
                        {
                            var currentY = y + dy;

                            if (currentX < _width && currentY < _height)
                            {
                                var value = _mapValues[currentY * _width + currentX];
                                if (!float.IsNaN(value))
                                {
                                    sum += value;
                                    validCount++;

                                    if (downsampleMode == DownSampleMode.Point)
                                        break;
                                }
                            }
                        }

                        if (downsampleMode == DownSampleMode.Point && validCount > 0)
                            break;
                    }

                    // Blocks with no valid cell stay NaN; in Point mode the stored sum is that
                    // single first value.
                    if (validCount > 0)
                    {
                        var downsampledX = x / downsampleFactor;
                        var downsampledY = y / downsampleFactor;
                        downsampledMapValues[downsampledY * downsampledWidth + downsampledX] = sum;
                    }
                }
            }

            return new FloatMap(downsampledWidth, downsampledHeight, downsampledMapValues);
        }

        /// <summary>
        /// !!! NOTE: This method is designed for a specific purpose and not recommended for general purpose use!!!
        /// This smoothly applies to areas with more pixels than the current pixel, and may affect the values of surrounding areas.
        /// NOTE: Consider using an alternative smoothing approach, due to its specific purpose and potential negative impact 
        ///     on surrounding areas, this method is not intended for general use.
        /// </summary>        
        /// <param name="smoothingLevel">
        /// The size of the neighborhood used for smoothing.
        /// Should be:
        ///     smoothingLevel >= 1
        ///     smoothingLevel is odd.
        /// </param>
        /// <param name="nullValue">value that indicates that a pixel has no meaning</param>
        /// <returns>
        /// </returns>        
        [Obsolete("This method is designed for a specific purpose and not recommended for general purpose use." +
            " Consider using an alternative smoothing approach.")]
        public FloatMap Smooth(int smoothingLevel = 3, float nullValue = float.NaN)
        {
            // A level below 1 is raised to 1 before smoothing.
            smoothingLevel = Math.Max(smoothingLevel, 1);
            float[] smoothedData = MapSmoothers.SmoothConstantPattern(_mapValues, _width, _height, smoothingLevel, nullValue);
            return new FloatMap(_width, _height, smoothedData);
        }


        /// <summary>
        /// !!! NOTE: This method is designed for a specific purpose and not recommended for general purpose use!!!
        /// This smoothly applies to areas with more pixels than the current pixel, and may affect the values of surrounding areas.
        /// NOTE: Consider using an alternative smoothing approach, due to its specific purpose and potential negative impact 
        ///     on surrounding areas, this method is not intended for general use.
        /// </summary>
        /// <param name="smoothingLevel">
        /// The size of the neighborhood used for smoothing.
        /// Should be:
        ///      smoothingLevel >= 1.
        ///      smoothingLevel is odd.
        /// </param>
        /// <param name="nullValue">value that indicates that a pixel has no meaning</param>
        /// <returns>
        /// </returns>
        [Obsolete("This method is designed for a specific purpose and not recommended for general purpose use." +
            " Consider using an alternative smoothing approach.")]
        public FloatMap SmoothSequential(int smoothingLevel = 3, float nullValue = float.NaN)
        {
            smoothingLevel = Math.Max(smoothingLevel, 1);
            float[] smoothedData = MapSmoothers.SmoothConstantPatternSequential(_mapValues, _width, _height, smoothingLevel, nullValue);
            return new FloatMap(_width, _height, smoothedData);
        }

        /// <summary>
        /// Converts the FloatMap to an SKBitmap
        /// Black to white: white is the maximum value
        /// if a value has float.Nan the pixel is transparent
        /// </summary>
        public SKBitmap CreateSKBitmap()
        {
            // Uses the default image info for the colour type; the pixel array is indexed in the
            // same row-major order.
            var bmp = new SKBitmap(new SKImageInfo(_width, _height));
            var colors = bmp.Pixels;

            // find max value
            var max = float.MinValue;
            foreach (var val in _mapValues)
            {
                if (!float.IsNaN(val))
                {
                    if (val > max)
                    {
                        max = val;
                    }
                }
            }

            for (var x = 0; x < _width; x++)
            {
                for (var y = 0; y < _height; y++)
                {
                    var val = _mapValues[y * _width + x];
                    if (float.IsNaN(val))
                    {
                        colors[y * _width + x] = new SKColor(0, 0, 0, 0);
                    }
                    else
                    {
                        // Scales against the maximum only, so values at or below zero, or a zero
                        // maximum, give results outside 0 to 255 before the byte cast.
                        var c = (byte)((val / max) * 255);
                        colors[y * _width + x] = new SKColor(c, c, c);
                    }
                }
            }

            bmp.Pixels = colors;
            return bmp;
        }

        public CropRecordsPCL.GIS.SurferGrid.Grid CreateGrid(double fieldSouthing, double fieldWesting, double metersPerPixel)
        {
            var g = new CropRecordsPCL.GIS.SurferGrid.Grid();
            g.Ylo = fieldSouthing;
            // The grid spans height × metersPerPixel north of the south edge; 100 rows at 2 m
            // cover 200 m.
            g.Yhi = fieldSouthing + _height * metersPerPixel;
            g.Xlo = fieldWesting;
            g.Xhi = fieldWesting + _width * metersPerPixel;
            g.XCols = _width;
            g.YRows = _height;
            g.Points = new List<CropRecordsPCL.GIS.SurferGrid.GridPoint>();

            for (int y = 0; y < g.YRows; y++)
            {
                for (int x = 0; x < g.XCols; x++)
                {
                    float val = _mapValues[y * _width + x];
                    // NaN cells are left out, so Points holds only cells that have a value.
                    if (!float.IsNaN(val))
                    {
                        var p = new CropRecordsPCL.GIS.SurferGrid.GridPoint(x, y, val);
                        p.XPos = x;
                        p.YPos = y;
                        g.Points.Add(p);
                    }
                }
            }

            // Computes the value range from the points just added, so it must come after the loop.
            CropRecordsPCL.GIS.SurferGrid.GridUpdateXYZLoAndHi.UpdateValueLowAndValueHighParallel(g);

            return g;
        }


        /// <summary>
        /// Saves the FloatMap as a png image
        ///    note: be sure to  call the ConvertUnits method if desired before calling this
        /// </summary>
        /// <param name="path"></param>
        public void SaveAsPng(string path)
        {
            // The bitmap from CreateSKBitmap is not placed in a using block here.
            using var img = SKImage.FromBitmap(CreateSKBitmap());
            using var data = img.Encode(SKEncodedImageFormat.Png, 80);
            // Create shortens an existing file, so no trailing bytes of a larger old file remain.
            using var stream = System.IO.File.Create(path);
            data.SaveTo(stream);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // After Dispose the array is gone, and any member that reads the values will throw.
            _mapValues = null;

            _isDisposed = true;
        }

        /// <summary>
        /// True when every cell is NaN or zero, and also for a map with no cells.
        /// </summary>
        public bool IsMapEmpty()
        {
            var ret = true;
            foreach (var val in _mapValues)
            {
                if (!float.IsNaN(val))
                {
                    if (val != 0)
                    {
                        ret = false;
                        break;
                    }
                }
            }

            return ret;
        }

        public enum DownSampleMode
        {
            Point = 0,
            Sum = 1
        }
    }
}
