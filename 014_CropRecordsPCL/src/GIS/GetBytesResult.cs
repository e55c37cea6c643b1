/*
 * Carries the .shp and .shx file bytes together with a projection string that defaults to empty.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;

namespace CropRecordsPCL.GIS;

public class GetBytesResult
{
    public byte[] shpbytes;
    public byte[] shxbytes;
    public string shapefileProjection = String.Empty;
}
