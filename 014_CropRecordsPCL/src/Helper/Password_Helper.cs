using System.Security.Cryptography;

namespace CropRecordsPCL.Helper
{
    /// <summary>
    /// Password hashing and new random passwords.
    /// </summary>
    public static class Password_Helper
    {
        /// <summary>
        /// The SHA-256 digest of the password's UTF-8 bytes, in the text form of Sha256_Helper.
        /// </summary>
        public static string ToPasswordSHA256(string password)
        {
            return Sha256_Helper.ToSha256(password);
        }

        /// <summary>
        /// Letters and digits, leaving out the look-alikes 0/O and 1/l/I.
        /// </summary>
        public static string GenerateRandomPassword(int length)
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";
            return RandomNumberGenerator.GetString(chars, length);
        }
    }
}
