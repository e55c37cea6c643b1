using System;
using System.Linq;
using NLog;

namespace CropRecordsPCL.Helper
{
    public class DirectoryHelper
    {
        /// <summary>
        /// Creates every folder on the path of filename. Windows and Linux use the platform Path
        /// API, and other systems split the path on backslashes and forward slashes.
        /// </summary>
        public static void MakeFoldersIfTheyDontExist(string filename)
        {
            if (OperatingSystem.IsWindows() || OperatingSystem.IsLinux())
            {
                MakeFoldersIfTheyDontExist_WindowsLinux(filename);
            }
            else
            {
                MakeFoldersIfTheyDontExist_Legacy(filename);
            }
        }

        private static void MakeFoldersIfTheyDontExist_WindowsLinux(string filename)
        {
            // Get directory name. (Path already contains system specific directory separator characters.)
            var directory = System.IO.Path.GetDirectoryName(filename);
            // A bare file name or a root has no directory, so there is nothing to create.
            if (string.IsNullOrEmpty(directory)) return;

            // Create it if missing.
            System.IO.Directory.CreateDirectory(directory);

            // Verify.
            if (System.IO.Directory.Exists(directory) == false)
            {
                var message = "Cannot make folder " + directory;
                var x = LogManager.GetCurrentClassLogger();
                x.Error(message);
                throw new System.Exception(message);
            }
        }
        /// <summary>
        /// The last segment is treated as the file name and skipped. Each folder prefix is created
        /// in turn, and a prefix that still doesn't exist after creation throws.
        /// </summary>
        private static void MakeFoldersIfTheyDontExist_Legacy(string filename)
        {
            string[] FilenameParts = filename.Split('\\', '/');
            int FilenamePartsNumber = FilenameParts.Count();
            string fn = "";
            for (int i = 0; i < FilenamePartsNumber - 1; i++)
            {
                string tmp = FilenameParts[i];
                fn += tmp + System.IO.Path.DirectorySeparatorChar;
                if (System.IO.Directory.Exists(fn) == false)
                {
                    System.IO.Directory.CreateDirectory(fn);
                    if (System.IO.Directory.Exists(fn) == false)
                    {
                        var message = "Cannot make folder " + fn;
                        var x = LogManager.GetCurrentClassLogger();
                        x.Error(message);
                        throw new System.Exception(message);
                    }
                }
            }
        }
    }
}
