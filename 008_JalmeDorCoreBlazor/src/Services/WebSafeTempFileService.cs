/*
 * Writes byte arrays or resource contents to disk, creates temp files whose names carry a random
 * prefix, and turns bytes, streams, files, bitmaps and polygons into base64 data URLs. The
 * file-path, bitmap and polygon overloads of CreateDataUrl reduce their input to a byte array and
 * hand it to the byte-array overload. Base64ToSKBitmap reverses this for images.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using SkiaSharp;

namespace JalmeDor.Core.Blazor.Services;

public class WebSafeTempFileService : ITempFileService
{
    public async Task SaveToFileStream(byte[] data, string targetPath)
    {
        try
        {
            // The memory stream starts at position 0, so the whole array is copied, and
            // FileMode.Create replaces any file already at targetPath.
            var contentStream = new MemoryStream(data);
            await using var fileStream = new FileStream(targetPath, FileMode.Create);
            await contentStream.CopyToAsync(fileStream);
        }
        catch (Exception) // if permission, doesn't exist...
        {
            throw;
        }
    }
    
    public async Task SaveToFileStream(string sourcePath, string targetPath)
    {
        // The bytes come from ResourceHelper2 rather than a direct file read and are then written
        // through the byte-array overload.
        var resourceBytes = ResourceHelper2.GetResourceBytes(sourcePath);
        await SaveToFileStream(resourceBytes, targetPath);
    }

    public string Create(string? fileName = null, string? salt = null)
    {
        // With no name, the framework creates a uniquely named empty temp file. Otherwise salt
        // "abc_" and "map.png" give "<temp dir>/abc_map.png", and the same salt and name reuse
        // that path.
        if (string.IsNullOrEmpty(fileName))
        {
            return Path.GetTempFileName();
        }
        // Get a temp file path, with salt, and our file name, and have the picture file overridden. 
        salt ??= Salt();
        var filePath = Path.Combine(Path.GetTempPath(), salt + fileName);
        // File.Create makes the file, or empties an existing one, and the empty using block closes
        // the handle at once.
        using (File.Create(filePath)) { }
        return filePath;
    }

    public string Salt()
    {
        // Produces 32 hex digits and an underscore, so the readable file name follows the prefix.
        return Guid.NewGuid().ToString().Replace("-", "") + "_";
    }

    // image captures types are image/jpg, image/png
    // application/octet-stream, application/json, application/javascript
    public string CreateDataUrl(byte[] bytes, string dataType = "image/png")
    {
        var base64 = Convert.ToBase64String(bytes);
        return "data:" + dataType + ";base64," + base64;
    }
    
    public string CreateDataUrl(Stream stream, string dataType = "image/png")
    {
        var base64 = Convert.ToBase64String(stream.ToByteArray());
        return "data:" + dataType + ";base64," + base64;
    }

    public async Task<string> CreateDataUrl(string sourcePath, string dataType = "image/png")
    {
        await using var fileStream = new FileStream(sourcePath, FileMode.Open);
        return CreateDataUrl(fileStream.ToByteArray(), dataType);
    }

    public string CreateDataUrl(SKBitmap skBitmap)
    {
        using var image = SKImage.FromBitmap(skBitmap);
        using var data = image.Encode(SKEncodedImageFormat.Png, 100);
        return CreateDataUrl(data.ToArray(), "image/png");
    }

    public SKBitmap Base64ToSKBitmap(string base64String)
    {
        // Accepts a data URL or bare base64: with no "base64," marker the whole string is read.
        var markerIndex = base64String.IndexOf("base64,", StringComparison.Ordinal);
        // 7 is the length of "base64,": for "data:image/png;base64,AAAA" the marker is at 15 and
        // decoding starts at 22. Invalid base64 makes Convert.FromBase64String throw a
        // FormatException.
        var base64Index = markerIndex < 0 ? 0 : markerIndex + 7;
        byte[] imageBytes = Convert.FromBase64String(base64String[base64Index..]);
        using var memoryStream = new SKMemoryStream(imageBytes);
        return SKBitmap.Decode(memoryStream);
    }

    public string CreateGeoJsonUrl(MultiPolygon mp)
    {
        var geoJson = mp.ToGeoJson();
        var data = System.Text.Encoding.UTF8.GetBytes(geoJson);
        return CreateDataUrl(data, "application/json");
    }
}
