/*
 * Turns a zone grid into a per-cell application-rate grid by mapping each cell's color position to
 * a rate. Color-group centres are computed once from the grid's color table, and then every cell
 * is visited. Cells holding the grid's null value stay null. Every other cell gets one of three
 * results: its zone's zero rate, a clamped end rate, or a linear blend of the rates at the two
 * neighbouring centres.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.TalreVans
{
    public static class RateInterpolator
    {

        /// <summary>
        /// A rate equal to this is kept as zero for its own zone, and interpolation never uses it
        /// as an endpoint.
        /// </summary>
        public const int NoProductApplied = 0;

        /// <summary>
        /// The rate array is indexed by zone minus one and also by color-group position, so it
        /// needs at least as many entries as there are zones and centres. Returns width * height
        /// floats.
        /// </summary>
        public static float[] GetInterpolatedRates(GrdFile talreVanGrdFile, double[] zoneApplicationRates)
        {

            float[] values = talreVanGrdFile.Map.GetMapValues();
            float nullFloat = Utils.NullValueFloat();
            int width = talreVanGrdFile.Map.Width;
            int height = talreVanGrdFile.Map.Height;

            List<double> colorGroupCenters = GetColorGroupCenters(talreVanGrdFile);

            float[] controlGridArrayToExport =
                new float[(width) * (height)];
            for (int y = 0; y < height; y++)
            {

                for (int x = 0; x < width; x++)
                {

                    // Output row y reads source row height - 1 - y, flipping the grid vertically:
                    // with height 3, output row 0 comes from source row 2.
                    int mapValueIndex = ((height - 1 - y) * (width)) + x;
                    int outputValueGridIndex = (y * width) + x;

                    float v = values[mapValueIndex];


                    // Pre-filled with the null value so that null cells come out null.
                    controlGridArrayToExport[outputValueGridIndex] = nullFloat;
                    if (v != nullFloat)
                    {

                        double colorIndex = talreVanGrdFile.GetColorIndex(v);
                        uint zone = talreVanGrdFile.GetZone(v);

                        double applicationRateByColorIndex = 0;
                        // A cell whose own zone has a zero rate is written as zero, before any
                        // clamping or interpolation.
                        if (zoneApplicationRates[zone-1] == NoProductApplied) 
                        {
                            applicationRateByColorIndex = zoneApplicationRates[zone - 1];  
                        }
                        else if (colorIndex <= colorGroupCenters[0])
                        {
                            // Below the first centre, or above the last one, the rate is clamped
                            // to the end rate instead of extrapolated.
                            applicationRateByColorIndex = zoneApplicationRates[0];
                        }
                        else if (colorIndex >= colorGroupCenters[colorGroupCenters.Count - 1])
                        {
                            applicationRateByColorIndex = zoneApplicationRates[colorGroupCenters.Count - 1];
                        }
                        else
                        {
                            for (int i = 0; i < colorGroupCenters.Count - 1; i++)
                            {
                                // Example: centres 0.5 and 3.0 with rates 100 and 200; a color
                                // index of 1.75 gives a factor of (1.75 - 0.5) / 2.5 = 0.5 and a
                                // rate of 150.
                                if (colorIndex >= colorGroupCenters[i] && colorIndex <= colorGroupCenters[i + 1])
                                {
                                    // Perform interpolation
                                    double lowerBound = colorGroupCenters[i];
                                    double upperBound = colorGroupCenters[i + 1];
                                    double lowerValue = zoneApplicationRates[i];
                                    double upperValue = zoneApplicationRates[i + 1];

                                    // A zero-rate neighbour is replaced by the other rate, so the
                                    // blend stays flat instead of sloping toward zero.
                                    if (lowerValue == NoProductApplied)
                                    {
                                        lowerValue = upperValue;   
                                    }
                                    else if (upperValue == NoProductApplied)
                                    {
                                        upperValue = lowerValue;   
                                    }

                                    // Calculate the interpolation factor
                                    double interpolationFactor = (colorIndex - lowerBound) / (upperBound - lowerBound);

                                    // Calculate the interpolated value
                                    applicationRateByColorIndex = lowerValue + interpolationFactor * (upperValue - lowerValue);
                                    break;
                                }
                            }
                        }
                        controlGridArrayToExport[outputValueGridIndex] = (float)applicationRateByColorIndex;
                    }
                }
            }

            return controlGridArrayToExport;

        }

        /// <summary>
        /// Groups runs of consecutive equal colors in the color table and returns the midpoint
        /// index of each run, in order; the last table entry is never visited. Example: A, A, B, B,
        /// B, C yields 0.5 and 3.0. Fewer than two entries yields an empty list.
        /// </summary>
        private static List<double> GetColorGroupCenters(GrdFile talreVanGrdFile)
        {
            List<double> colorGroupCenters = new();
            List<int> currentColorGroupIndexes = new List<int>();

            // Starting from Transparent makes the first visited color open a new run; if that
            // color is itself transparent, it joins the empty run, with the same result.
            SKColor? previousColor = SKColors.Transparent;

            for (int i = 0; i < talreVanGrdFile.ColorGroups.Count - 1; i++)
            {
                SKColor color = talreVanGrdFile.ColorGroups[i];

                if (!previousColor.Equals(color))
                {
                    if (currentColorGroupIndexes.Count > 0)
                    {
                        int firstColorGroupFirstIndex = currentColorGroupIndexes.First();
                        int firstColorGroupLastIndex = currentColorGroupIndexes.Last();
                        double firstColorGroupMidpoint = (firstColorGroupFirstIndex + firstColorGroupLastIndex) / 2.0;
                        colorGroupCenters.Add(firstColorGroupMidpoint);
                    }


                    previousColor = color;
                    currentColorGroupIndexes.Clear();

                }
                currentColorGroupIndexes.Add(i);

            }

            // Flushes the run that is still open when the loop ends.
            if (currentColorGroupIndexes.Count > 0)
            {
                int firstColorGroupFirstIndex = currentColorGroupIndexes.First();
                int firstColorGroupLastIndex = currentColorGroupIndexes.Last();
                double firstColorGroupMidpoint = (firstColorGroupFirstIndex + firstColorGroupLastIndex) / 2.0;
                colorGroupCenters.Add(firstColorGroupMidpoint);
            }

            return colorGroupCenters;
        }
    }
}
