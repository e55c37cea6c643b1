using System;
using System.Security.Cryptography;
using System.Text;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Keeps the device user's access token encrypted at rest in the login database: AES with a
    /// key bound to this machine and user, and a fresh IV in front of each ciphertext (Base64).
    /// </summary>
    public static class CDUEncryptionHelper
    {
        static byte[] Key()
        {
            return SHA256.HashData(Encoding.UTF8.GetBytes("CropRecordsClientDeviceUser|" + Environment.MachineName + "|" + Environment.UserName));
        }

        public static string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key();
                aes.GenerateIV();
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
                byte[] output = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, output, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, output, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(output);
            }
        }

        public static string Decrypt(string encryptedText)
        {
            byte[] input = Convert.FromBase64String(encryptedText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key();
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(input, 0, iv, 0, iv.Length);
                byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(input, iv.Length, input.Length - iv.Length), iv);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
