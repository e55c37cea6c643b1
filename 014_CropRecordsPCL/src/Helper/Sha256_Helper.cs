using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CropRecordsPCL.Helper
{
    public static class Sha256_Helper
    {
        /// <summary>
        /// Returns the digest in whatever text form ByteArrayHelper.ByteArrayToString produces.
        /// </summary>
        public static string ToSha256(string password)
        {
            UTF8Encoding encoder = new UTF8Encoding();

            SHA256 sha256Hasher = SHA256Managed.Create();
            byte[] hashedDataBytes = sha256Hasher.ComputeHash(encoder.GetBytes(password));

            return ByteArrayHelper.ByteArrayToString(hashedDataBytes);
        }

        ///<summary>
        /// Calculates a SHA-256 hash of a file. For .dbf files the first 32 bytes (the header)
        /// are skipped before hashing.
        ///</summary>
        ///<param name="filePath">Full path to the file to hash.</param>
        ///<returns>The first 16 characters of the uppercase hex hash.</returns>
        public static string CalculateDbfSafeFileHash(string filePath)
        {
            using var sha = SHA256.Create();
            using var fs = File.OpenRead(filePath);

            if (Path.GetExtension(filePath).Equals(".dbf", StringComparison.OrdinalIgnoreCase))
            {
                // The position is set before hashing, so the digest covers bytes from offset 32
                // onward.
                fs.Position = 32; // skip DBF header
            }

            var hash = sha.ComputeHash(fs);
            // 32 digest bytes give 64 hex characters; only the first 16 are kept.
            return Convert.ToHexString(hash)[..16];
        }
    }
}
