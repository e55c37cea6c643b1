/*
 * Encrypts and decrypts a password with AES using a base64-encoded key and a fresh random IV on
 * every call. EncryptPassword returns the ciphertext and the IV as separate base64 strings. The
 * caller must store both and pass them back to DecryptPassword together with the same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace CropRecordsPCL.Helper.Encryption
{
    public static class PasswordEncryption
    {
        // Encrypt a password using AES
        public static (string EncryptedPasword, string IV) EncryptPassword(string password, string encryptionKey)
        {
            string encryptedString = string.Empty;
            string iv = string.Empty;
            using (Aes aes = Aes.Create())
            {
                // The key string must decode to 16, 24 or 32 bytes, or setting Key throws.
                aes.Key = Convert.FromBase64String(encryptionKey);
                aes.GenerateIV();
                iv = Convert.ToBase64String(aes.IV);

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(password);
                        cs.Write(bytes, 0, bytes.Length);
                        // FlushFinalBlock writes the last padded block into ms; without it,
                        // ms.ToArray would miss the end of the ciphertext.
                        cs.FlushFinalBlock();
                    }

                    // ToArray still works after the CryptoStream has closed the MemoryStream.
                    encryptedString = Convert.ToBase64String(ms.ToArray());

                }
                return (encryptedString, iv);  // Return encrypted password and IV
            }
        }

        // Decrypt a password using AES
        public static string DecryptPassword(string encryptedPassword, string encryptionKey, string initalizaitionVector)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Convert.FromBase64String(encryptionKey);
                // The IV must be the exact one returned by EncryptPassword for this ciphertext.
                aes.IV = Convert.FromBase64String(initalizaitionVector);

                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(encryptedPassword)))
                {
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    using (StreamReader reader = new StreamReader(cs))
                    {
                        // StreamReader defaults to UTF-8, which matches how EncryptPassword
                        // encoded the password; a wrong key or IV usually fails on padding and
                        // throws here.
                        return reader.ReadToEnd();
                    }
                }
            }
        }
    }
}
