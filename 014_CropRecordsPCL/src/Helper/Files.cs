using System;
using System.IO;

namespace CropRecordsPCL.Helper
{
    public static class Files
    {
        /// <summary>
        /// A new, unused file name with the given extension in the temp folder; the file itself is
        /// not made.
        /// </summary>
        public static string GetTempFileName(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + extension.TrimStart('.'));
        }
    }
}
