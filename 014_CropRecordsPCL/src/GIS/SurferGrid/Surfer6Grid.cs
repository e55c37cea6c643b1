/*
 * Parses a binary grid from a byte array into header values and a two-dimensional float array.
 * SetBytes checks four magic bytes and the exact length, and sets Valid to false on a mismatch.
 * Header fields read before a length mismatch stay set. NoDataFloat gives the sentinel for cells
 * with no data. Private helpers normalize the data to 0..1 and convert HSV to RGB channels clamped
 * to 0..255.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public class Surfer6Grid
{
    /// <summary>
    /// Cached sentinel; 0 means it has not been computed yet.
    /// </summary>
    private float _NoDataFloat;

    public Surfer6Grid()
    {
        Valid = true;
        nx = 0;
        ny = 0;
        xlo = 0.0;
        xhi = 0.0;
        ylo = 0.0;
        yhi = 0.0;
        zlo = 0.0;
        zhi = 0.0;
        data = new float[0, 0];
    }

    public bool Valid { get; set; }

    public float NoDataFloat
    {
        get
        {
            // Built on the first read from a fixed bit pattern; the result is nonzero, so it is
            // computed only once.
            if (_NoDataFloat == 0)
            {
                var bytes = BitConverter.GetBytes(0x7effffee);
                _NoDataFloat = BitConverter.ToSingle(bytes, 0);
            }

            return _NoDataFloat;
        }
    }

    public short nx { get; set; }

    public short ny { get; set; }

    public double xlo { get; set; }

    public double xhi { get; set; }

    public double ylo { get; set; }

    public double yhi { get; set; }

    public double zlo { get; set; }

    public double zhi { get; set; }

    public float[,] data { get; set; }

    /// <summary>
    /// The outcome is reported through Valid, and the returned object keeps its defaults. Valid is
    /// only ever set to false here, so a grid that failed once stays invalid after a later good
    /// parse.
    /// </summary>
    public SetERSIgridBytesResult SetBytes(ref byte[] bytes)
    {
        var result = new SetERSIgridBytesResult();

        // Shorter than the 56-byte header means nothing is read.
        if (bytes.Length < 56)
        {
            Valid = false;
        }
        else
        {
            var magicString = bytes[0] == 68 &&
                              bytes[1] == 83 &&
                              bytes[2] == 66 &&
                              bytes[3] == 66;
            if (magicString)
            {
                // Header layout: two 16-bit counts at offsets 4 and 6, then six doubles from
                // offset 8 to 48. BitConverter reads them in the machine's byte order.
                nx = BitConverter.ToInt16(bytes, 4);
                ny = BitConverter.ToInt16(bytes, 6);
                xlo = BitConverter.ToDouble(bytes, 8);
                xhi = BitConverter.ToDouble(bytes, 16);
                ylo = BitConverter.ToDouble(bytes, 24);
                yhi = BitConverter.ToDouble(bytes, 32);
                zlo = BitConverter.ToDouble(bytes, 40);
                zhi = BitConverter.ToDouble(bytes, 48);

                //Expected number of bytes is 4*(numEasting)*(numNorthing) + 56
                //(each grid element takes 4-bytes, grid is numEasting (xDimension) * numNorthing (yDimension)
                var expectedLength = 56 + (4 * nx * ny);

                var bytesArray = BitConverter.GetBytes(0x7effffee);
                var NaN = BitConverter.ToSingle(bytesArray, 0);

                if (bytes.Length == expectedLength)
                {
                    //The data is stored left to right starting with the first row at the north
                    //The second value corresponds to the second row, etc.  Every value is by 32-bit IEEE floating point number,
                    //low order byte first.
                    data = new float[nx, ny];
                    var byteIndex = 56;
                    for (var yIndex = 0; yIndex < ny; yIndex++)
                    {
                        for (var xIndex = 0; xIndex < nx; xIndex++)
                        {
                            data[xIndex, yIndex] = BitConverter.ToSingle(bytes, byteIndex);
                            byteIndex = byteIndex + 4;
                        }
                    }
                }
                else
                {
                    Valid = false;
                }
            }
            else
            {
                Valid = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Makes two passes over the data. The first finds the minimum and maximum while skipping cells
    /// equal to NoDataFloat. The second maps each value to (value - min) / (max - min), so with min
    /// 10 and max 30 a value of 25 becomes 0.75. No-data cells become float.MinValue. If all valid
    /// values are equal, the float division 0 / 0 gives NaN.
    /// </summary>
    private float[,] NormalizeData(float[,] data)
    {
        var numCols = data.GetLength(0);
        var numRows = data.GetLength(1);

        var max = float.MinValue;
        var min = float.MaxValue;

        var outputArray = new float[numCols, numRows];

        for (var col = 0; col < numCols; col++)
        {
            for (var row = 0; row < numRows; row++)
            {
                var value = data[col, row];
                if (value != NoDataFloat)
                {
                    if (value > max)
                    {
                        max = value;
                    }
                    if (value < min)
                    {
                        min = value;
                    }
                }
                
            }
        }

        for (var col = 0; col < numCols; col++)
        {
            for (var row = 0; row < numRows; row++)
            {
                var value = data[col, row];
                var normalizeValue = float.MinValue;
                if (value != NoDataFloat)
                {
                    normalizeValue = (value - min) / (max - min); // zero indexed based on range of values.
                }
                

                outputArray[col, row] = normalizeValue;
            }
        }


        return outputArray;
    }

    /// <summary>
    /// Wraps the hue into [0, 360), then takes the sector i = floor(H / 60) to choose which of V,
    /// pv, qv and tv goes to each channel. For example, h = 90, S = 1 and V = 1 give i = 1 and f =
    /// 0.5, so R = 0.5, G = 1 and B = 0, which is r 127, g 255 and b 0.
    /// </summary>
    private void HsvToRgb(double h, double S, double V, out int r, out int g, out int b)
    {
        var H = h;
        while (H < 0)
        {
            H += 360;
        }

        ;
        while (H >= 360)
        {
            H -= 360;
        }

        ;
        double R, G, B;
        // A value of zero or less gives black, and a saturation of zero or less gives a gray of
        // level V.
        if (V <= 0)
        {
            R = G = B = 0.0;
        }
        else if (S <= 0)
        {
            R = G = B = V;
        }
        else
        {
            var hf = H / 60.0;
            var i = (int)Math.Floor(hf);
            var f = hf - i;
            var pv = V * (1 - S);
            var qv = V * (1 - S * f);
            var tv = V * (1 - S * (1 - f));
            switch (i)
            {
                // Red is the dominant color
                case 0:
                    R = V;
                    G = tv;
                    B = pv;
                    break;

                // Green is the dominant color

                case 1:
                    R = qv;
                    G = V;
                    B = pv;
                    break;
                case 2:
                    R = pv;
                    G = V;
                    B = tv;
                    break;

                // Blue is the dominant color

                case 3:
                    R = pv;
                    G = qv;
                    B = V;
                    break;
                case 4:
                    R = tv;
                    G = pv;
                    B = V;
                    break;

                // Red is the dominant color

                case 5:
                    R = V;
                    G = pv;
                    B = qv;
                    break;

                // Just in case we overshoot on our math by a little, we put these here. Since its a switch it won't slow us down at all to put these here.

                case 6:
                    R = V;
                    G = tv;
                    B = pv;
                    break;
                case -1:
                    R = V;
                    G = pv;
                    B = qv;
                    break;

                default:
                    R = G = B = V; // Just pretend its black/white
                    break;
            }
        }

        // Scaling by 255 truncates toward zero, and Clamp keeps S or V above 1 within the byte
        // range.
        r = Clamp((int)(R * 255.0));
        g = Clamp((int)(G * 255.0));
        b = Clamp((int)(B * 255.0));
    }

    /// <summary>
    /// Limits a channel value to 0..255.
    /// </summary>
    private int Clamp(int i)
    {
        if (i < 0)
        {
            return 0;
        }

        if (i > 255)
        {
            return 255;
        }

        return i;
    }
}
