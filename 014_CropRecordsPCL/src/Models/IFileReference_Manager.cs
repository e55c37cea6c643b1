/*
 * Writes a resized JPEG copy of a file reference's first file instance into a temp directory under
 * a new GUID name. It returns whatever the resize helper returns, or an empty string when the
 * reference has no file instances.
 */
using CropRecordsPCL.Reports;

namespace CropRecordsPCL.Models;

public static class IFileReference_Manager
{
    public static string CopyToTemporaryFileResized2(this IFileReference fileReference, string tempDirectoryPath, CRSizeLong maxSize, Helper.CRImageResizeMode resizeMode = Helper.CRImageResizeMode.Normal)
    {
        string tempFilePath = "";

        var tempFileName = Guid.NewGuid().ToString() + ".jpeg";
        var path = Path.Combine(tempDirectoryPath, tempFileName);

        // Runs even when no instance exists, and does nothing if the directory is already there.
        Directory.CreateDirectory(tempDirectoryPath);

        var fileInstances = fileReference.IFileInstances(true);
        if (fileInstances.Count > 0)
        {
            tempFilePath = Helper.Bitmap_Helper.CopyToTemporaryFileResized2_SkiaSharp(fileInstances[0].FullFilePath(), path, maxSize, resizeMode);
        }

        return tempFilePath;
    }
}
