/*
 * Copies file metadata between IFileReferenceProperties implementations. ToDto snapshots a source
 * into a new FileReferenceDto. FromDto overwrites a target from another source. FromBytes fills a
 * target's name, checksums, size and timestamps from raw file content.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.Files.FileReference;

public static class FileReferenceExtensions
{
    public static FileReferenceDto ToDto(this IFileReferenceProperties source)
    {
        return new FileReferenceDto
        {
            FileReferenceID = source.FileReferenceID,
            FileDateChangedTicks = source.FileDateChangedTicks,
            FileDateCreatedTicks = source.FileDateCreatedTicks,
            FileName = source.FileName,
            FileSize = source.FileSize,
            Md5checksum = source.Md5checksum,
            Obsolete = source.Obsolete,
            SHA1checksum = source.SHA1checksum,
            Uploaded = source.Uploaded
        };
    }
    
    /// <summary>
    /// Copies every property except FileReferenceID unless includeId is true, so an existing record
    /// can take new values while keeping its own key.
    /// </summary>
    public static void FromDto(this IFileReferenceProperties target, IFileReferenceProperties source, bool includeId)
    {
        target.FileDateChangedTicks = source.FileDateChangedTicks;
        target.FileDateCreatedTicks = source.FileDateCreatedTicks;
        target.FileName = source.FileName;
        target.FileSize = source.FileSize;
        target.Md5checksum = source.Md5checksum;
        target.Obsolete = source.Obsolete;
        target.SHA1checksum = source.SHA1checksum;
        target.Uploaded = source.Uploaded;

        if (includeId)
        {
            target.FileReferenceID = source.FileReferenceID;
        }
    }

    /// <summary>
    /// Both checksums come from the helper classes, and the size is the byte count. Obsolete,
    /// Uploaded and FileReferenceID are left as they were.
    /// </summary>
    public static void FromBytes(this IFileReferenceProperties target, string fileName, byte[] bytes)
    {
        // The clock is read once, so the created and changed ticks get the identical UTC value.
        var now = DateTime.UtcNow;
        target.FileName = fileName;
        target.Md5checksum = MD5_Helper.MD5Checksum(bytes);
        target.SHA1checksum = Sha1_Helper.SHA1Checksum(bytes);
        target.FileSize = bytes.Length;
        target.FileDateChangedTicks = now.Ticks;
        target.FileDateCreatedTicks = now.Ticks;
    }
}
