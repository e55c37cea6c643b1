using System.IO;
using System.Security.Cryptography;

namespace CropRecordsPCL.Helper
{
    /// <summary>
    /// MD5 digests as uppercase hex, two characters per byte, like the SHA-1 helpers beside it.
    /// </summary>
    public static class MD5_Helper
    {
        /// <summary>
        /// Returns an empty string when the file does not exist.
        /// </summary>
        public static string MD5Checksum(string filename)
        {
            string results = "";
            if (File.Exists(filename))
            {
                using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                using (var md5 = MD5.Create())
                {
                    results = System.Convert.ToHexString(md5.ComputeHash(stream));
                }
            }
            return results;
        }

        public static string MD5Checksum(this byte[] bytes)
        {
            return System.Convert.ToHexString(MD5.HashData(bytes));
        }
    }
}
