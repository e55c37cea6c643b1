/*
 * Turns each colour map type into a newly built colour table from a fixed list of colour stops,
 * blended when the flag is false and banded when it is true; Desert, RedYellowGreen, WhiteToBlack
 * and QualeVex come from their own classes. GridColTabColorMap_Manager calls this for every type
 * and compares the tables' hashes with a grid's table, so changing any stop list changes which
 * stored grids are recognised as that map.
 */
using CropRecordsPCL.SwatMaps;
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid;

/// <summary>
/// Makes the preset colour table of each named colour map. The computed types (KMeans10,
/// ElnoRex_BrownToGreenKMeans10), Random and Unknown have none and give null.
/// </summary>
public static class GridColTabColorMap_Factory
{
    /// <summary>
    /// Shared by three cases; the constructor only reads the stops. When banded, stop 0 covers
    /// entries 0 to 25 (25*10/255 = 0), stop 1 covers 26 to 50 and stop 9 covers 230 to 254.
    /// </summary>
    private static readonly SKColor[] ElnoRexBrownToGreen =
    {
        new SKColor(75, 55, 28), new SKColor(121, 92, 52), new SKColor(154, 123, 79), new SKColor(200, 255, 200), new SKColor(140, 255, 140),
        new SKColor(30, 250, 30), new SKColor(0, 200, 0), new SKColor(0, 150, 0), new SKColor(0, 100, 0), new SKColor(0, 65, 0)
    };

    /// <summary>
    /// Each call returns a new object with its own ColorMapBytes, so a caller that changes those
    /// bytes affects only its copy.
    /// </summary>
    public static GridColTabColorMap GetGridColTabColorMap(GridColorMapTypes colorMapType)
    {
        switch (colorMapType)
        {
            case GridColorMapTypes.Rainbow:
                // Six blended stops give entry 127 a position of 127/254*5 = 2.5, halfway from
                // yellow to green. Math.Round's half-to-even then gives the colour (128, 228, 0).
                return new GridColTabColorMap(colorMapType, false, new SKColor(200, 0, 0), new SKColor(255, 255, 0), new SKColor(0, 200, 0), new SKColor(0, 230, 230), new SKColor(0, 0, 255), new SKColor(220, 0, 220));
            case GridColorMapTypes.RainbowInv:
                return new GridColTabColorMap(colorMapType, false, new SKColor(220, 0, 220), new SKColor(0, 0, 255), new SKColor(0, 230, 230), new SKColor(0, 200, 0), new SKColor(255, 255, 0), new SKColor(200, 0, 0));
            case GridColorMapTypes.ELNOREXBrownToGreen:
                return new GridColTabColorMap(colorMapType, false, ElnoRexBrownToGreen);
            // These two types build identical bytes, so the manager's hash match resolves such a
            // table to whichever the enum lists first; the same holds for the pair at
            // RedYellowGreenBlue and SomeSortOfYield.
            case GridColorMapTypes.ELNOREXBrownToGreen10Zone:
            case GridColorMapTypes.CustomElnoRexBrownToGreen:
                return new GridColTabColorMap(colorMapType, true, ElnoRexBrownToGreen);
            case GridColorMapTypes.Desert:
                return new GridColTabColorMap_Desert();
            case GridColorMapTypes.DesertWetToDry:
                return new GridColTabColorMap(colorMapType, false, new SKColor(0, 90, 200), new SKColor(120, 200, 230), new SKColor(250, 240, 200), new SKColor(200, 140, 60));
            case GridColorMapTypes.RedYellowGreen:
                return new GridColTabColorMap_RedYellowGreen();
            case GridColorMapTypes.RYG:
                return new GridColTabColorMap(colorMapType, true, new SKColor(255, 0, 0), new SKColor(255, 255, 0), new SKColor(0, 160, 0));
            case GridColorMapTypes.RedYellowGreenInverted:
                return new GridColTabColorMap(colorMapType, false, new SKColor(0, 160, 0), new SKColor(255, 255, 0), new SKColor(255, 0, 0));
            case GridColorMapTypes.RedYellowGreenBlue:
            case GridColorMapTypes.SomeSortOfYield:
                return new GridColTabColorMap(colorMapType, false, new SKColor(200, 0, 0), new SKColor(255, 255, 0), new SKColor(0, 160, 0), new SKColor(0, 0, 200));
            case GridColorMapTypes.BrightRedYellowGreenBlue:
                return new GridColTabColorMap(colorMapType, false, new SKColor(255, 0, 0), new SKColor(255, 255, 0), new SKColor(0, 255, 0), new SKColor(0, 0, 255));
            case GridColorMapTypes.AgriImaGIS:
                return new GridColTabColorMap(colorMapType, false, new SKColor(150, 80, 20), new SKColor(255, 255, 0), new SKColor(0, 150, 0));
            case GridColorMapTypes.DarkRedToBlue:
                return new GridColTabColorMap(colorMapType, false, new SKColor(128, 0, 0), new SKColor(255, 128, 0), new SKColor(255, 255, 0), new SKColor(0, 128, 255), new SKColor(0, 0, 128));
            case GridColorMapTypes.Spectrum:
                return new GridColTabColorMap(colorMapType, false, new SKColor(140, 0, 255), new SKColor(0, 0, 255), new SKColor(0, 255, 0), new SKColor(255, 255, 0), new SKColor(255, 0, 0));
            case GridColorMapTypes.Thermal:
                return new GridColTabColorMap(colorMapType, false, new SKColor(0, 0, 0), new SKColor(200, 0, 0), new SKColor(255, 200, 0), new SKColor(255, 255, 230));
            case GridColorMapTypes.GrayScale:
                // The top stop is 254, so entry 254 differs from the white entry 255 the
                // constructor appends.
                return new GridColTabColorMap(colorMapType, false, new SKColor(0, 0, 0), new SKColor(254, 254, 254));
            case GridColorMapTypes.GrayScaleBright:
                return new GridColTabColorMap(colorMapType, false, new SKColor(128, 128, 128), new SKColor(254, 254, 254));
            case GridColorMapTypes.BlackAndWhite:
                // Banded with two stops, entries 0 to 127 are black and entries 128 to 254 are
                // near-white (128*2/255 = 1).
                return new GridColTabColorMap(colorMapType, true, new SKColor(0, 0, 0), new SKColor(254, 254, 254));
            case GridColorMapTypes.WhiteToBlack:
                return new GridColTabColorMap_WhiteToBlack();
            case GridColorMapTypes.SwatMap:
                return new GridColTabColorMap(colorMapType, true, SwatMapColors.Standard10ZoneSkColors());
            case GridColorMapTypes.SWATStability:
                return new GridColTabColorMap(colorMapType, true, MultiYearStabilityColors.MultiYearStabilitySkColors());
            case GridColorMapTypes.QualeVex:
                return new GridColTabColorMap_QualeVex();
            // The manager's null-conditional check skips these null results when matching a grid's
            // table.
            default:
                return null;
        }
    }
}
