/*
 * Passes the file's full path to Sha1_Helper.SHA1CHecksumForFileName and returns its result.
 */
using System.IO;

namespace CropRecordsPCL.Helper
{
    public static class FileInfo_Helper
    {
        public static string ComputeSHA1Checksum(this FileInfo fileinfo)
        {
            return Sha1_Helper.SHA1CHecksumForFileName(fileinfo.FullName);
        }
    }
}
