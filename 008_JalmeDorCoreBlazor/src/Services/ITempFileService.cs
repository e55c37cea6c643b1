/*
 * Declares operations for saving data to temporary files and for turning bytes, streams, bitmaps
 * or a source path into data URLs, with PNG as the default media type. It also declares
 * base64-to-bitmap and multipolygon-to-GeoJSON URL conversion.
 */
namespace JalmeDor.Core.Blazor.Services;

public interface ITempFileService
{
    string Create(string fileName, string salt = null);
    string Salt();
    Task SaveToFileStream(byte[] data, string fileName);
    Task SaveToFileStream(string path, string fileName);
    string CreateDataUrl(byte[] data, string dataType = "image/png");
    string CreateDataUrl(Stream stream, string dataType = "image/png");
    string CreateDataUrl(SkiaSharp.SKBitmap skBitmap);
    Task<string> CreateDataUrl(string sourcePath, string dataType = "image/png");
    SkiaSharp.SKBitmap Base64ToSKBitmap(string base64String);
    string CreateGeoJsonUrl(NetTopologySuite.Geometries.MultiPolygon mp);
}
