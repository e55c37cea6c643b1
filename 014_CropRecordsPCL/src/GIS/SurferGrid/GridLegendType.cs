/*
 * Names the legend styles a grid can use, from terrain layers such as slope and watershed to
 * fixed-marking color schemes.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public enum GridLegendType
    {
        SWAT_MAP,
        Electrical_Conductivity,
        TopographyModeller,
        Elevation,
        Hills,
        Depressions,
        FlowAccumulation,
        Slope,
        Aspect,
        TopographicalFeatures,
        Watershed,
        FiveMarkingsBlackAndWhite,
        ThreeMarkingsWhiteBorder,
        FiveMarkingsRainbow,
        Desert
    }
}
