/*
 * Passes the zip file path and target directory straight to ZipFile.ExtractToDirectory.
 */
using System.IO.Compression;

namespace CropRecordsPCL.Helper
{
    public class Zip
    {
        public static void ExtractToDirectory(string zipFileName, string pathOfDirectory)
        {
            ZipFile.ExtractToDirectory(zipFileName, pathOfDirectory);
        }
    }
}
