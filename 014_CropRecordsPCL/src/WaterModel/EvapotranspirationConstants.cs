/*
 * Holds one shared numeric constant, I, for the water model.
 */
namespace CropRecordsPCL.WaterModel
{
    public static class EvapotranspirationConstants
    {
        public static readonly double I = 25.5126;
    }
}
