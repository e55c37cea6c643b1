
/*
 * Reads the grid pixel at a GPS latitude and longitude and maps its value to a zone using the same
 * rule as the acreage stats.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

[SRDISingleton]
public class SwatMapGridZoneFinder
{
    public SwatMapGridZoneFinder() { }

    public int GetZoneForLatLon(SwatMapGrid swatMapGrid, double lat, double lon)
    {
        double pixelValue = GridXYFinder.WhatIsThePixelValueOfThisGPSLocationWithinThisGrid(swatMapGrid, lat, lon);

        return GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(swatMapGrid, pixelValue);
    }
}
