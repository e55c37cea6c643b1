/*
 * Describes one file's metadata, with settable UTC timestamps and its own SHA-1 checksum method.
 */
namespace CropRecordsPCL.Models
{
    public interface ICRFileInfo
    {
        long Length { get; }

        FilePathApp FullName { get; }

        string Name { get; }

        string Extension { get; }

        DateTime LastWriteTimeUtc { get; set; }

        DateTime CreationTimeUtc { get; set; }

        bool Exists { get; }

        string ComputeSHA1Checksum();
    }
}
