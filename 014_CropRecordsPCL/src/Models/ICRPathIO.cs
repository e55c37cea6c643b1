/*
 * Path helpers shaped like System.IO.Path that work on FilePathApp values. GetFilePathApp and
 * GetFilePathDevice convert between the FilePathApp and FilePathDevice forms.
 */
namespace CropRecordsPCL.Models
{
    public interface ICRPathIO
    {
        FilePathApp Combine(params FilePathApp[] paths);

        string GetFileName(FilePathApp path);

        FilePathApp GetDirectoryName(FilePathApp path);

        string GetExtension(string path);

        string GetExtension(FilePathApp path);

        string GetFileNameWithoutExtension(string path);

        FilePathApp GetFullPath(FilePathApp path);

        /// <summary>
        /// Takes the full path first and the parent folder second.
        /// </summary>
        FilePathApp GetRelativePath(FilePathApp FullPath, FilePathApp ParentFolderPath);

        FilePathApp GetFilePathApp(FilePathDevice filePathDevice);

        FilePathDevice GetFilePathDevice(FilePathApp filePathApp);

        FilePathApp ReplaceExtension(FilePathApp filePathApp, string newExtension);

        /// <summary>
        /// This method and ToDeviceSpecificPath are a pair of string-level conversions in opposite
        /// directions.
        /// </summary>
        string ToPlatformInvariantPath(string filePath);

        string ToDeviceSpecificPath(string filePath);
    }
}
