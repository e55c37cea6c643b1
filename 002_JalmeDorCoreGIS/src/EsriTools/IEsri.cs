/*
 * Declares operations that write shapefiles to a path, from WKT geometry text or from a CRKmz swat
 * map, plain or smoothed.
 */
using CropRecordsPCL.GIS;

namespace JalmeDor.Core.GIS.EsriTools;

public interface IEsri
{
    void CreateShapeFile(string wkt, string destinationPath, string featureAttributeName);
    void CreateSwatMapShapeFile(CRKmz kmz, string destinationPath);
    void CreateSmoothedSwatMapShapeFile(CRKmz kmz, string destinationPath);
}
