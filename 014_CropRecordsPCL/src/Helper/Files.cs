using System;
using System.IO;

namespace CropRecordsPCL.Helper
{
    public static class Files
    {
        /// <summary>
        /// Writes a file of sizeMB megabytes of random bytes at path, replacing any file there.
        /// Returns whether the file was written.
        /// </summary>
        public static bool CreateRandomFileOfSizeMB(long sizeMB, string path)
        {
            var buffer = new byte[1024 * 1024];
            using (var stream = File.Create(path))
            {
                for (long i = 0; i < sizeMB; i++)
                {
                    Random.Shared.NextBytes(buffer);
                    stream.Write(buffer, 0, buffer.Length);
                }
            }

            return File.Exists(path);
        }
    }
}
