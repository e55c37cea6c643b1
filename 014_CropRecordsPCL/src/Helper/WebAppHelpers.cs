/*
 * Turns image bytes into a PNG data URL, and writes a byte array to a file with a chosen name
 * inside the system temp folder. It returns the full path so the caller can use the file.
 */
using CropRecordsPCL.Models;
using System;
using System.IO;

namespace CropRecordsPCL.Helper
{
    public static class WebAppHelpers
    {
        public static string ByteArrayToDataUrl(byte[] bytes)
        {
            var base64Image = System.Convert.ToBase64String(bytes);
            // The MIME type is always image/png, whatever format the bytes hold.
            return $"data:image/png;base64,{base64Image}";

        }

        public static string SaveFileBytesToTempFile(byte[] fileBytes, string fileName)
        {
            string tmpFile = CreateTempFileWithName(fileName);
            // CreateTempFileWithName has already created the file; FileMode.Create truncates it
            // and writes the bytes.
            using (MemoryStream stream = new MemoryStream(fileBytes))
            using (FileStream fileStream = new FileStream(tmpFile, FileMode.Create))
                stream.CopyTo(fileStream);

            return tmpFile;
        }

        private static string CreateTempFileWithName(string desiredName)
        {
            string tempRoot = Path.GetFullPath(Path.GetTempPath());
            // The trailing separator stops a sibling such as "/tmp2/x" from passing the prefix
            // check against "/tmp".
            if (!tempRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                tempRoot += Path.DirectorySeparatorChar;
            var tmp = Path.GetFullPath(Path.Combine(tempRoot, desiredName));
            // Names that resolve outside the temp folder, such as "../x" or a rooted path, are
            // rejected. So is a name that resolves to the folder itself.
            if (!tmp.StartsWith(tempRoot, StringComparison.Ordinal) || tmp.Length == tempRoot.Length)
                throw new ArgumentException($"File name '{desiredName}' does not resolve to a file inside the temp folder.", nameof(desiredName));
            // Creates an empty file, overwriting any file of that name, and closes it at once so
            // the caller can open it again.
            using (var _ = File.Create(tmp))
            {
            }
            return tmp;
        }
    }
}
