/*
 * Holds one depression grid for a rain event, its date and three ten-slot cumulative arrays, all
 * starting unset.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel;

public class DepressionGridsOfRainEvents
{
    public Grid? depressionGrid;
    public DateTime dtOfThisGrid;
    public double[] cumulativeET = new double[10];
    public double[] cumulativeEvapotranspiration = new double[10];
    public double[] cumulativeDrainRate = new double[10];

    public DepressionGridsOfRainEvents()
    {
        // double.MinValue marks a slot never written, which keeps it distinct from a real zero.
        for (var i = 0; i < 10; i++)
        {
            cumulativeET[i] = double.MinValue;
            cumulativeEvapotranspiration[i] = double.MinValue;
            cumulativeDrainRate[i] = double.MinValue;
        }

        depressionGrid = null;
        dtOfThisGrid = DateTime.MinValue;
    }
}
