/*
 * Converts between files on disk and base64 strings. Reading returns a message string when the
 * file is missing, and writing reports any failure as false.
 */
using System;
using System.IO;

namespace CropRecordsPCL.Helper
{
    public static class Base64
    {
        public static string Base64FromFile(string filename)
        {
            if (File.Exists(filename))
            {
                return Convert.ToBase64String(File.ReadAllBytes(filename));
            }

            // A missing file produces this plain message instead of base64 data, and no exception
            // is thrown.
            return "FileDoesNotExist. Filename is " + filename;
        }

        /// <summary>
        /// Returns true even when the file already exists and overwrite is false, in which case
        /// nothing is written. Invalid base64 or any I/O error is caught and returns false.
        /// </summary>
        public static bool Base64ToFile(string base64String, string filename, bool overwrite)
        {
            try
            {
                var encoded = Convert.FromBase64String(base64String);
                FilePaths_Helper.MakeFoldersIfTheyDontExist(filename);

                if (File.Exists(filename))
                {
                    if (overwrite)
                    {
                        File.Delete(filename);
                        File.WriteAllBytes(filename, encoded);
                    }
                }
                else
                {
                    File.WriteAllBytes(filename, encoded);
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
