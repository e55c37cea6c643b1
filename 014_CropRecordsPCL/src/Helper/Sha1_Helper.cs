/*
 * Computes SHA-1 digests as uppercase hexadecimal text, either of a file read through a buffered
 * stream or of a byte array. Strings are hashed through their UTF-8 bytes. A digest is 20 bytes,
 * so each result is 40 characters long.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CropRecordsPCL.Helper
{

    public static class Sha1_Helper
    {

        public static string SHA1CHecksumForFileName(string filename)
        {
            // Stays empty when the file does not exist, so a missing path yields "" instead of a
            // hash.
            string results = "";
            if (File.Exists(filename) == true)
            {
                using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    using (BufferedStream bufferedStream = new(stream))
                    {
                        {
                            using (var sha256SSha1Managed = new SHA1Managed())
                            {
                                byte[] hash = sha256SSha1Managed.ComputeHash(bufferedStream);
                                StringBuilder sb = new StringBuilder(2 * hash.Length);
                                foreach (byte b in hash)
                                {
                                    // "X2" writes each byte as two zero-padded uppercase hex
                                    // digits, so byte 0x0A becomes "0A", not "A".
                                    sb.AppendFormat("{0:X2}", b);
                                }
                                results = sb.ToString();
                            }
                        }
                    }
                }
            }
            return results;
        }
        public static string SHA1Checksum(string str)
        {
            // Non-ASCII characters are hashed as their multi-byte UTF-8 sequences.
            return SHA1Checksum(Encoding.UTF8.GetBytes(str));
        }
        public static string SHA1Checksum(this byte[] bytes)
        {

            string results = "";
            using (var sha1 = new SHA1Managed())
            {
                byte[] hash = sha1.ComputeHash(bytes);
                StringBuilder sb = new(2 * hash.Length);
                foreach (byte b in hash)
                {
                    sb.AppendFormat("{0:X2}", b);
                }
                results = sb.ToString();
            }
            return results;
        }
    }
}
