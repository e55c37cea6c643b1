using System.Reflection;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;

namespace CropRecordsPCL.Helper;

/// <summary>
/// Reads the resources embedded in this assembly. A resource is named either in full
/// ("CropRecordsPCL.GIS.ShapeFile.Standard_EC_GKTVAF.txt") or by its file name alone
/// ("EmptyImage.jpg"), which matches the resource whose full name ends with it.
/// </summary>
public static class ResourceHelper2
{
    public static byte[] GetResourceBytes(string resourceName)
    {
        using Stream stream = OpenResource(resourceName);
        using MemoryStream memoryStream = new MemoryStream();
        stream.CopyTo(memoryStream);
        return memoryStream.ToArray();
    }

    public static string LoadTextFromEmbeddedResource(string resourceName)
    {
        using Stream stream = OpenResource(resourceName);
        using StreamReader reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }

    /// <summary>
    /// Writes the resource to filePath, overwriting any file there.
    /// </summary>
    public static void ExtractEmbeddedResource(string resourceName, string filePath)
    {
        File.WriteAllBytes(filePath, GetResourceBytes(resourceName));
    }

    /// <summary>
    /// Copies the resource into the folder under a new GUID name with the resource's extension, and
    /// returns the new file's path.
    /// </summary>
    public static string CopyEmbeddedResourceToTemporaryFile(string tempDirectoryPath, string resourceName)
    {
        Directory.CreateDirectory(tempDirectoryPath);
        string filePath = Path.Combine(tempDirectoryPath, Guid.NewGuid().ToString() + Path.GetExtension(resourceName));
        ExtractEmbeddedResource(resourceName, filePath);
        return filePath;
    }

    public static string CopyEmbeddedResourceToTemporaryFile(ITempDirectoryPaths tempDirectoryPaths, string resourceName)
    {
        return CopyEmbeddedResourceToTemporaryFile(tempDirectoryPaths.TempDirectoryDaily.ToString(), resourceName);
    }

    /// <summary>
    /// Copies the resource as CopyEmbeddedResourceToTemporaryFile does, then writes it resized to
    /// maxSize as a JPEG beside it; returns the JPEG's path, or "" when the resize fails.
    /// </summary>
    public static string CopyEmbeddedResourceToTemporaryFileResized(string tempDirectoryPath, string resourceName, CRSizeLong maxSize, CRImageResizeMode resizeMode)
    {
        string sourcePath = CopyEmbeddedResourceToTemporaryFile(tempDirectoryPath, resourceName);
        string destinationPath = Path.Combine(tempDirectoryPath, Guid.NewGuid().ToString() + ".jpeg");
        return Bitmap_Helper.CopyToTemporaryFileResized2_SkiaSharp(sourcePath, destinationPath, maxSize, resizeMode);
    }

    private static Stream OpenResource(string resourceName)
    {
        Assembly assembly = typeof(ResourceHelper2).Assembly;
        string fullName = assembly.GetManifestResourceNames()
            .FirstOrDefault(name => name == resourceName || name.EndsWith("." + resourceName));
        return (fullName == null ? null : assembly.GetManifestResourceStream(fullName))
            ?? throw new FileNotFoundException("No embedded resource " + resourceName);
    }
}
