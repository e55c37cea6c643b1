/*
 * Grid color scheme kinds. Unknown is first, so default(GridColorMapTypes) is Unknown.
 */
using System;

namespace CropRecordsPCL.GIS;

/// <summary>
/// The different types of map color schemes.
/// </summary>
public enum GridColorMapTypes
{
    Unknown,
    Rainbow,
    ELNOREXBrownToGreen,
    ELNOREXBrownToGreen10Zone,
    ElnoRex_BrownToGreenKMeans10,
    CustomElnoRexBrownToGreen,
    Desert,
    RedYellowGreen,
    SwatMap,
    AgriImaGIS,
    BrightRedYellowGreenBlue,
    DarkRedToBlue,
    DesertWetToDry,
    GrayScale,
    BlackAndWhite,
    GrayScaleBright,
    RYG,
    RainbowInv,
    Random,
    RedYellowGreenBlue,
    RedYellowGreenInverted,
    SomeSortOfYield,
    Spectrum,
    Thermal,
    WhiteToBlack,

    /// <summary>
    /// The members after the blank line continue the same numbering, starting at 26.
    /// </summary>
    KMeans10,
    SWATStability,
    QualeVex
}
