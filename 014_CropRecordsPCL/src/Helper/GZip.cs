/*
 * Compresses a string into gzip bytes and back, encoding text as UTF-8 on both sides and holding
 * everything in memory streams. Any failure during decompression is caught and reported as a null
 * result instead of an exception.
 */
using ICSharpCode.SharpZipLib.GZip;
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace CropRecordsPCL.Helper
{
    public class GZip
    {
        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0; neither stream is rewound or closed.
        /// </summary>
        public static void CopyTo(Stream src, Stream dest)
        {
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }

        public static byte[] GZipCompress(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }

                // Read only after the GZipStream is disposed, since disposing writes the final
                // block and the gzip trailer; MemoryStream.ToArray still works after the stream
                // has been closed.
                return mso.ToArray();
            }
        }

        public static string GUnzip(string someString)
        {
            return GUnzip(Encoding.ASCII.GetBytes(someString));
        }

        public static string GUnzip(byte[] bytes)
        {

            try
            {
                using (var msi = new MemoryStream(bytes))
                using (var mso = new MemoryStream())
                {
                    using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                    {
                        gs.CopyTo(mso);
                    }

                    return Encoding.UTF8.GetString(mso.ToArray());
                }
            }
            catch (Exception)
            {
            }

            // Reached only when decompression or decoding threw, for example on bytes that are not
            // gzip data.
            return null;
        }



        static void Main(string[] args)
        {
            var v = GUnzip(GZipCompress("StringStringStringStringStringStringStringStringStringStringStringStringStringString"));
        }
    }
}
