/*
 * Declares file operations that take FilePathApp values instead of raw strings. GetFilePathOnDisk
 * and ICRPathIO convert these values to the FilePathDevice form. Callers reach an implementation
 * through ICRIO.File.
 */
namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Similar structure to System.File,
    /// but implementations know how to handle
    /// case insensitive file paths on iOS!
    /// </summary>
    public interface ICRFileIO 
    {
        bool Exists(FilePathApp path);

        /// <summary>
        /// The trace string defaults to empty, so callers may omit it. The next overload instead
        /// passes explicit UTC creation and last-write times for the copy.
        /// </summary>
        void Copy(FilePathApp sourceFileName, FilePathApp destFileName, string trace = "");

        void Copy(FilePathApp sourceFileName, FilePathApp destFileName, DateTime creationTimeUtc, DateTime lastWriteTimeUtc);

        ICRFileInfo GetFileInfo(FilePathApp fileName);

        void Delete(FilePathApp path);

        /// <summary>
        /// Unlike Delete, this returns a task with a bool result, so callers must await it before
        /// relying on the outcome.
        /// </summary>
        Task<bool> DeleteFileIfExists(FilePathApp filePathApp);

        void Move(FilePathApp sourceFileName, FilePathApp destFileName);

        string SHA1CHecksum(FilePathApp path);

        string ReadAllText(FilePathApp path);
        string ReadLastText(FilePathApp path, int length);

        byte[] ReadAllBytes(FilePathApp path);

        void WriteAllBytes(FilePathApp path, byte[] bytes);

        void WriteAllText(FilePathApp path, string contents);

        FilePathDevice GetFilePathOnDisk(FilePathApp path);

        void GZip(FilePathApp sourceFileName, FilePathApp destFileName);
        void GUnzip(FilePathApp sourceFileName, FilePathApp destFileName);

        /// <summary>
        /// This is the only member that takes plain strings, a base path and a second path, rather
        /// than FilePathApp.
        /// </summary>
        string GetCaseInsensitivePath2(string basePath, string path2);
    }
}
