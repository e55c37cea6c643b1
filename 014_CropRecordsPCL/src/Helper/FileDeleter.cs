/*
 * Deletes a file if it exists; a missing file is ignored without error.
 */
using System.IO;
using NLog;
namespace CropRecordsPCL.Helper
{
    public static class FileDeleter
    {
        public static void DeleteFileIfItExists(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }
}
