/*
 * Directory operations on FilePathApp paths: existence checks, info, create, listing of files and
 * subfolders, delete, empty, move, rename and lock checks.
 */
namespace CropRecordsPCL.Models
{
    public interface ICRDirectoryIO
    {
        bool Exists(FilePathApp path);
        ICRDirectoryInfo GetDirectoryInfo(FilePathApp path);
        ICRDirectoryInfo CreateDirectory(FilePathApp path);
        ICRDirectoryInfo CreateDirectoryIfItDoesntExist(FilePathApp path);
        FilePathApp[] GetFiles(FilePathApp path);
        ICRDirectoryInfo GetParent(FilePathApp path);
        FilePathApp[] GetDirectories(FilePathApp path);
        void Delete(FilePathApp path);
        /// <summary>
        /// Lock checks and moves return result objects, CheckForLocksResult and
        /// MoveDirectoryResult, rather than void.
        /// </summary>
        CheckForLocksResult CheckForLocks(FilePathApp directoryPath);
        MoveDirectoryResult MoveDirectory(FilePathApp sourcePath, FilePathApp destinationPath);
        void RenameDirectory(FilePathApp oldPath, FilePathApp newPath);
        void EmptyDirectory(FilePathApp filePath);
        /// <summary>
        /// IsFileLocked takes a plain string path, unlike every other member here, which all use
        /// FilePathApp.
        /// </summary>
        bool IsFileLocked(string filePath);
    }
}
