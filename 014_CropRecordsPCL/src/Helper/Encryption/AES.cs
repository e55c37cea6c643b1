/*
 * Encrypts a string by putting a timestamp-based salt in front of it and running AES with a key
 * made from the first characters of the supplied private key, then returns the base64 IV and
 * base64 ciphertext joined by a hyphen. Decryption splits at the first hyphen and runs the same
 * steps in reverse. It then strips the salt after checking its length, its marker text and the
 * separator position. The expected salt length comes from the static latestSalt field, which
 * GetSalt overwrites on every call, so the length check depends on each generated timestamp salt
 * being the same length.
 */
namespace CropRecordsPCL.Helper.Encryption
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public static class AES
    {
        /// <summary>
        /// Holds the most recently generated salt; GetSaltLength reads it and creates one when it
        /// is still empty.
        /// </summary>
        private static string latestSalt = "";

        public static string EncryptString(string privateKey, string StringToEncrypt)
        {
            try
            {
                using (AesCryptoServiceProvider myAes = new AesCryptoServiceProvider())
                {
                    // The IV is generated and captured as base64 first; the decryptor later
                    // rebuilds it from the text before the hyphen.
                    myAes.GenerateIV();
                    string iv = Convert.ToBase64String(myAes.IV);

                    myAes.KeySize = 256;
                    // GenerateKey after setting KeySize to 256 makes myAes.Key 32 bytes long, and
                    // that length decides how many characters are taken from privateKey.
                    myAes.GenerateKey();
                    string passPhrase = privateKey;
                    // privateKey must have at least 32 characters or Substring throws; 32 ASCII
                    // characters encode to exactly the 32 key bytes.
                    myAes.Key = Encoding.UTF8.GetBytes(passPhrase.Substring(0, myAes.Key.Length));

                    var SaltedString = GetSalt() + StringToEncrypt;

                    byte[] dataToEncrypt = Encoding.UTF8.GetBytes(SaltedString);
                    var EncryptedValue = Convert.ToBase64String(myAes.CreateEncryptor().TransformFinalBlock(dataToEncrypt, 0, dataToEncrypt.Length));

                    // Base64 never contains a hyphen, so the first hyphen in the result always
                    // marks the end of the IV.
                    return iv + "-" + EncryptedValue;
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as a plain Exception carrying the original
                // message and inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        public static string DecryptString(string privateKey, string StringToDecrypt)
        {
            try
            {

                // With no hyphen, IndexOf returns -1 and Substring throws, and the catch below
                // rethrows that error.
                int IVstartIndex = StringToDecrypt.IndexOf("-");
                string IV = StringToDecrypt.Substring(0, IVstartIndex);

                string iV = IV;
                string toDecrypt = StringToDecrypt.Replace(IV + "-", "");
                string passPhrase = privateKey;
                string decryptedString = string.Empty;
                using (AesCryptoServiceProvider myAes = new AesCryptoServiceProvider())
                {
                    byte[] convertedIV = Convert.FromBase64String(iV);

                    // A new provider's default key length is 32 bytes, which matches the 256-bit
                    // key used when encrypting.
                    byte[] convertedKey = Encoding.UTF8.GetBytes(passPhrase.Substring(0, myAes.Key.Length));
                    byte[] toDecryptByteArray = Convert.FromBase64String(toDecrypt);
                    byte[] decryptedBytes = myAes.CreateDecryptor(convertedKey, convertedIV).TransformFinalBlock(toDecryptByteArray, 0, toDecryptByteArray.Length);
                    decryptedString = System.Text.Encoding.UTF8.GetString(decryptedBytes);

                    // The length comes from a freshly generated salt rather than from anything
                    // stored in the ciphertext, so it matches only while timestamp salts keep a
                    // constant length.
                    int saltlength = GetSaltLength();
                    if (IsThisSaltValid(decryptedString.Substring(0, saltlength)))
                    {
                        // Keeps everything after the salt, which is the original plaintext.
                        decryptedString = decryptedString.Substring(saltlength, decryptedString.Length - saltlength);
                    }
                    else
                    {
                        throw new Exception("Error V9mTbUqJy7kk3Z6mUT Encryption decoding failed. Perhaps wrong Key/Version?");
                    }
                }
                return decryptedString;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        public static string GetSalt()
        {
            // Each call replaces latestSalt, so encrypting also changes the length that later
            // decryptions read.
            latestSalt = Date.YYYYMMDD_HHMMSS(DateTime.UtcNow) + "SALT-PLACEHOLDER";
            return latestSalt;

        }

        /// <summary>
        /// Has the side effect of creating and storing a salt when none exists yet.
        /// </summary>
        public static int GetSaltLength()
        {
            if (String.IsNullOrEmpty(latestSalt))
            {
                GetSalt();
            }

            return (latestSalt.Length);
        }
        private static bool IsThisSaltValid(string SuppliedSalt)
        {
            try
            {
                if (SuppliedSalt.Contains("SALT-PLACEHOLDER") == false)
                {
                    return false;
                }
                if (SuppliedSalt.Length != GetSaltLength())
                {
                    return false;
                }

                // Requires an underscore at index 8; a salt shorter than nine characters makes
                // Substring throw, and the catch turns that into false.
                string dateTimeComponent = SuppliedSalt.Substring(8, 1);
                if (dateTimeComponent != "_")
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
