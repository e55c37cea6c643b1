/*
 * Declares writing a swat-map KML file from a shapefile path and a list of zone groups.
 */
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.KML;

public interface IGoogleKML
{
    void CreateSwatMapKml(string swatMapShapePath, List<SwatZoneGroup> swatZoneGroupSet, string kmlPath);
}
