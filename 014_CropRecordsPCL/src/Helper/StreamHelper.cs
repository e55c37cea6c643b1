/*
 * Reads a stream into a byte array or an uppercase hex SHA-256 digest, then rewinds it to the
 * start so it can be read again. Null, unreadable or empty streams give an empty result.
 */
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace CropRecordsPCL.Helper
{
    public static class StreamHelper
    {
        public static byte[] ToByteArray(this Stream input)
        {
            if (input == null || input.CanRead == false || input.Length == 0)
            {
                return System.Array.Empty<byte>();
            }

            using (var ms = new MemoryStream())
            {
                // Copying starts at the current position, yet the stream is rewound to 0
                // afterwards.
                input.CopyTo(ms);
                input.Seek(0, SeekOrigin.Begin);
                return ms.ToArray();
            }
        }


        public static async Task<string> ToSha256Hash(this Stream input)
        {
            if (input == null || input.CanRead == false || input.Length == 0)
            {
                return "";
            }

            using SHA256 sha = SHA256.Create();
            var bytes = await sha.ComputeHashAsync(input);
            if (input.CanSeek)
            {
                input.Seek(0, SeekOrigin.Begin);
            }

            return System.Convert.ToHexString(bytes);
        }
    }
}
