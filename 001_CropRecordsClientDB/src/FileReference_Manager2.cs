using System;
using System.IO;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Stores pictures (map observation images) as attachments, shrinking a picture that is larger
    /// than a given number of bytes.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    public class FileReference_Manager2
    {
        /// <summary>
        /// A picture of at most maximumSizeInBytes is stored as it is. A larger one is shrunk to fit
        /// in maximumWidth x maximumHeight (aspect kept, never enlarged), saved as a JPEG in the daily
        /// temp folder, and that JPEG is stored.
        /// </summary>
        public FileReference CreateFromBitmapLimitSizeAndDimensions(DBInfo dbinfo, string filePath, long fileSizeInBytes,
            long maximumSizeInBytes, long maximumWidth, long maximumHeight)
        {
            if (fileSizeInBytes <= maximumSizeInBytes)
            {
                return FileReference_Manager.CreateFromFile(dbinfo, filePath);
            }
            string tempdir = dbinfo.TempDirectoryDaily;
            if (!Directory.Exists(tempdir)) { Directory.CreateDirectory(tempdir); }
            string resized = CropRecordsPCL.Helper.Bitmap_Helper.CopyToTemporaryFileResized2_SkiaSharp(filePath,
                Path.Combine(tempdir, Guid.NewGuid().ToString() + ".jpg"),
                new CropRecordsPCL.Reports.CRSizeLong { Width = maximumWidth, Height = maximumHeight }, CropRecordsPCL.Helper.CRImageResizeMode.Normal);
            return string.IsNullOrEmpty(resized) ? null : FileReference_Manager.CreateFromFile(dbinfo, resized);
        }
    }
}
