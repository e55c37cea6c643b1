/*
 * Produces SHA-256 digests as hexadecimal text from UTF-8 strings, from byte arrays starting at an
 * offset, and from files streamed through a 32 KB buffer. It also checks files against expected
 * digests. The grid check derives the .gdw and .COL_TAB companions from the .grd name, throws if
 * any of the three files is missing, hashes all three, and compares each digest against the given
 * one without regard to case.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CropRecordsPCL.Helper
{
    public class Hash
    {
        
        public static string ComputeSha256Hash(string rawData)
        {
            // https://stackoverflow.com/questions/8810989/compute-sha512-hash
         using (SHA256 sha256Hash = SHA256.Create())
        {
                // ComputeHash - returns byte array  
                byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));

                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Two lowercase hex digits per byte, so the result is always 64 characters.
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }

        public static string ComputeSha256Hash(byte[] rawData, int startingLocation = 0)
        {
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = sha256Hash.ComputeHash(rawData, startingLocation, rawData.Length-startingLocation);

                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2"));
                }

                return builder.ToString();
            }
        }


        public static string ComputeSha256HashFromFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                // Returns uppercase hex, while the other overloads return lowercase, so the checks
                // below compare without case.
                return GetChecksumBuffered(File.Open(fileName, FileMode.OpenOrCreate, FileAccess.Read));
            }
            else
            {
                throw new Exception("ComputeSha256HashFromFile: File ("+fileName+")does not exist.");
            }

        }

        public static bool AreTheseGrid_GRD_GDW_COL_TAB_HashesCorrect(string grdFileName, string gridHash, string gdwHash, string colTabHash)
        {

            if (!File.Exists(grdFileName))
            {
                throw new Exception("File (" + grdFileName + ") does not exist.");
            }

            string grdHashCalculated = ComputeSha256HashFromFile(grdFileName);

            // For maps\field.grd the companions are maps\field.gdw and maps\field.COL_TAB. The
            // extension text is used exactly as written, which matters on case-sensitive file
            // systems.
            string gdwFileName = BuildSiblingPath(grdFileName, ".gdw");

            string colTabFileName = BuildSiblingPath(grdFileName, ".COL_TAB");
            
            if (!File.Exists(gdwFileName))
            {
                throw new Exception("File (" + gdwFileName + ") does not exist.");
            }
            if (!File.Exists(colTabFileName))
            {
                throw new Exception("File (" + colTabFileName + ") does not exist.");
            }
            string gdwHashCalculated = ComputeSha256HashFromFile(gdwFileName);

            string colTabHashCalculated = ComputeSha256HashFromFile(colTabFileName);

            // All three digests are computed before the first comparison, so every file is read
            // even when the grid hash already differs.
            if (!string.Equals(grdHashCalculated, gridHash, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!string.Equals(gdwHashCalculated, gdwHash, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!string.Equals(colTabHashCalculated, colTabHash, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        public static bool VerifyFileHash(string filename, string expectedHash)
        {
            if (File.Exists(filename))
            {
                string actual = ComputeSha256HashFromFile(filename);
                return string.Equals(actual, expectedHash, StringComparison.OrdinalIgnoreCase);
            }
            // A missing file throws rather than returning false.
            throw new Exception("File ("+ filename +") does not exist.");
        }


        private static string BuildSiblingPath(string filename, string extension)
        {

            // For a bare file name, GetDirectoryName returns an empty string and Path.Combine then
            // returns the new name alone.
            return Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + extension);


        }

        private static string GetChecksumBuffered(Stream stream)
        {

            // Disposing the BufferedStream also closes the wrapped stream, which is how the file
            // opened in ComputeSha256HashFromFile is released.
            using (var bufferedStream = new BufferedStream(stream, 1024 * 32))
            {
                var sha = new SHA256Managed();
                byte[] checksum = sha.ComputeHash(bufferedStream);
                // BitConverter gives uppercase pairs separated by dashes; removing the dashes
                // leaves 64 hex characters.
                return BitConverter.ToString(checksum).Replace("-", String.Empty);
            }

        }
    }
}
