/*
 * Implements the app's file operations over System.IO, turning each FilePathApp into a string with
 * ToString before the call. The timestamped copies write to a separately named .crtemp file in the
 * destination folder and then rename it into place, so the destination name appears only once its
 * content is complete. CopyWithChecksum does the same while computing a SHA-1 of the bytes as they
 * are copied. Other members read, write, delete, gzip, gunzip and hash files, and resolve a path
 * against the disk ignoring case.
 */
using System;
using System.Threading.Tasks;
using CropRecordsClientDB.FileSync;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using ExcelDataReader;
using System.IO;
using CropRecordsClientDB.Files;
using System.IO.Compression;
using System.Security.Cryptography;

namespace CropRecordsClientDB.Files;

public class CRFileIO : ICRFileIO
    {
 

        public bool Exists(FilePathApp path)
        {
        return (System.IO.File.Exists(path.ToString()));
    }

    public void Copy(FilePathApp sourceFileName, FilePathApp destFileName, string trace = "")
    {
        System.IO.File.Copy(sourceFileName.ToString(), destFileName.ToString());
    }
    public void Copy(FilePathApp sourceFileName, FilePathApp destFileName, DateTime creationTimeUtc, DateTime lastWriteTimeUtc)
    {
        var directoryName = System.IO.Path.GetDirectoryName(destFileName.ToString());
        var fileName = Path.GetFileName(destFileName.ToString());
        // The current UTC tick count sets each temp name apart. For example, report.csv becomes
        // temp<ticks>_report.csv.crtemp beside the destination.
        var tempFileName = "temp" + DateTime.UtcNow.Ticks.ToString() + "_" + fileName + ".crtemp";
        var tempDestFilePath = Path.Combine(directoryName, tempFileName);

        System.IO.File.Copy(sourceFileName.ToString(), tempDestFilePath);
        // File.Move throws if destFileName already exists, so this copy never overwrites; in that
        // case the temp file stays in the folder.
        System.IO.File.Move(tempDestFilePath, destFileName.ToString());
        FileInfo info = new FileInfo(destFileName.ToString());
        // DateTime.MinValue means the creation time the copy produced is kept; the last write time
        // is always applied.
        if (creationTimeUtc != DateTime.MinValue)
        {
            info.CreationTimeUtc = creationTimeUtc;
        }
        info.LastWriteTimeUtc = lastWriteTimeUtc;
    }
    public string CopyWithChecksum(FilePathApp sourceFileName, FilePathApp destFileName, DateTime creationTimeUtc, DateTime lastWriteTimeUtc)
    {
        var directoryName = System.IO.Path.GetDirectoryName(destFileName.ToString());
        var fileName = Path.GetFileName(destFileName.ToString());
        var tempFileName = "temp" + DateTime.UtcNow.Ticks.ToString() + "_" + fileName + ".crtemp";
        var tempDestFilePath = Path.Combine(directoryName, tempFileName);

        // The hash is of the bytes read from the source while writing the temp file, not a re-read
        // of the destination.
        var checksum = CopyWithChecksum(sourceFileName.ToString(), tempDestFilePath);
        System.IO.File.Move(tempDestFilePath, destFileName.ToString());
        FileInfo info = new FileInfo(destFileName.ToString());
        if(creationTimeUtc != DateTime.MinValue)
        {
            info.CreationTimeUtc = creationTimeUtc;
        }
        info.LastWriteTimeUtc = lastWriteTimeUtc;
        return checksum;
    }
    /// <summary>
    /// Copies source to dest in 128 KB chunks, hashing each chunk as it is written, and returns the
    /// SHA-1 as 40 uppercase hex characters.
    /// </summary>
    public string CopyWithChecksum(string sourceFileName, string destFileName)
    {
        string hash = "";
        using (SHA1Managed sha1 = new SHA1Managed())
        {
            using (FileStream source = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // OpenOrCreate does not truncate an existing file, but SetLength(source.Length)
                // trims or extends it so no stale bytes remain past the copied length.
                using (FileStream dest = new FileStream(destFileName, FileMode.OpenOrCreate))
                {
                    int bufferSize = 131072; 
                    dest.SetLength(source.Length);
                    int bytesRead = -1;
                    byte[] buffer = new byte[bufferSize];
                    while ((bytesRead = source.Read(buffer, 0, bufferSize)) > 0)
                    {
                        dest.Write(buffer, 0, bytesRead);
                        // Every read is hashed as an intermediate block, and the hash is
                        // finalised once the source is exhausted.
                        sha1.TransformBlock(buffer, 0, bytesRead, buffer, 0);
                    }
                    // An empty final block closes the hash; sha1.Hash can only be read after this
                    // call.
                    sha1.TransformFinalBlock(buffer, 0, 0);
                }
            }

            byte[] hashBytes = sha1.Hash;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(2 * hashBytes.Length);
            foreach (byte b in hashBytes)
            {
                sb.AppendFormat("{0:X2}", b);
            }
            hash = sb.ToString();
        }


        return hash;
    }

    /// <summary>
    /// Any exception while building the info returns null. System.IO.FileInfo itself does not throw
    /// for a missing file, only for an unusable path.
    /// </summary>
    public ICRFileInfo GetFileInfo(FilePathApp fileName)
    {
        
        try
        {
            return new CRFileInfo(new System.IO.FileInfo(fileName.ToString()));
        }
        catch(Exception ex)
        {

        }

        return null;
    }

    public void Delete(FilePathApp path)
    {
        System.IO.File.Delete(path.ToString());
    }

    /// <summary>
    /// Returns false without deleting when the file is missing. After a delete, it waits 200 ms
    /// before reporting true.
    /// </summary>
    public async Task<bool> DeleteFileIfExists(FilePathApp filePathApp)
    {
        if(Exists(filePathApp) == false)
        {
            return false;
        }

        Delete(filePathApp);
        await Task.Delay(200).ConfigureAwait(false);

        return true;
    }

    public void Move(FilePathApp sourceFileName, FilePathApp destFileName)
    {
        System.IO.File.Move(sourceFileName.ToString(), destFileName.ToString());
    }


    /// <summary>
    /// Returns an empty string when the file does not exist; otherwise returns the uppercase hex
    /// SHA-1 of the whole file, in the same format as CopyWithChecksum.
    /// </summary>
    public string SHA1CHecksum(FilePathApp path)
    {
        string hash = "";
        if (System.IO.File.Exists(path.ToString()))
        {
            using (FileStream fStream = new FileStream(path.ToString(), FileMode.Open, FileAccess.Read))
            {
                using (BufferedStream bStream = new BufferedStream(fStream))
                {
                    using (SHA1Managed sha = new SHA1Managed())
                    {
                        var hash_bytes = sha.ComputeHash(bStream);
                        System.Text.StringBuilder formatted = new System.Text.StringBuilder(2 * hash_bytes.Length);
                        foreach (var b in hash_bytes)
                        {
                            formatted.AppendFormat("{0:X2}", b);
                        }
                        hash = formatted.ToString();
                    }
                }
            }
        }
        return hash;
    }



    public string ReadAllText(FilePathApp path)
        {
            return System.IO.File.ReadAllText(path.ToString());
        }


        /// <summary>
        /// Returns at most the last length bytes, decoded as ASCII, so bytes above 0x7F become '?'.
        /// For example, a 1000-byte file with length 100 seeks to byte 900 and yields 100
        /// characters, while a file no longer than length is read whole.
        /// </summary>
        public string ReadLastText(FilePathApp path, int length)
        {
            string data = "";
            using (System.IO.FileStream fs = System.IO.File.OpenRead(path.ToString()))
            {
                if (fs.Length > length)
                {
                    fs.Seek(-1 * length, SeekOrigin.End);
                }
                byte[] buffer = new byte[fs.Length - fs.Position];
                fs.Read(buffer, 0, buffer.Length);
                data = System.Text.Encoding.ASCII.GetString(buffer);
            }
            return data;
        }

        public byte[] ReadAllBytes(FilePathApp path)
        {
            return System.IO.File.ReadAllBytes(path.ToString());
        }

        public void WriteAllBytes(FilePathApp path, byte[] bytes)
        {
            System.IO.File.WriteAllBytes(path.ToString(), bytes);
        }
        public void WriteAllText(FilePathApp path, string contents)
        {
            System.IO.File.WriteAllText(path.ToString(), contents);
        }
        public FilePathDevice GetFilePathOnDisk(FilePathApp path)
        {
            return new FilePathDevice(path.ToString()) ;
        }

    /// <summary>
    /// FileMode.CreateNew makes this throw if the destination already exists. The whole source is
    /// loaded into memory before compressing.
    /// </summary>
    public void GZip(FilePathApp sourceFileName, FilePathApp destFileName)
    {
        byte[] b = System.IO.File.ReadAllBytes(sourceFileName.ToString());
        using (var fs = new FileStream(destFileName.ToString(), FileMode.CreateNew))
        using (var zipStream = new GZipStream(fs, CompressionMode.Compress, false))
        {
            zipStream.Write(b, 0, b.Length);
        }
    }

    /// <summary>
    /// FileMode.Create overwrites any existing destination. Decompression runs in 4 KB reads until
    /// Read returns 0.
    /// </summary>
    public void GUnzip(FilePathApp sourceFileName, FilePathApp destFileName)
    {
        byte[] buffer = new byte[4096];
        using (FileStream compressedStreamSource = new FileStream(sourceFileName.ToString(), FileMode.Open))
        using (FileStream targetStream = new FileStream(destFileName.ToString(), FileMode.Create))
        using (var stream = new GZipStream(compressedStreamSource, CompressionMode.Decompress, false))
        {
            int read;
            while (!((read = stream.Read(buffer, 0, buffer.Length)) <= 0))
            {
                targetStream.Write(buffer, 0, read);
            }
        }
    }

    /// <summary>
    /// Follows path2 under basePath one part at a time, taking the spelling of an existing entry
    /// whose name differs only in case; parts that do not exist are kept as given.
    /// </summary>
    public string GetCaseInsensitivePath2(string basePath, string path2)
    {
        string result = basePath;
        foreach (string part in path2.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // A part is matched only while the path built so far is an existing directory, so
            // after the first missing part every later part is appended as given. For example,
            // basePath /data with Farms/north.csv gives /data/farms/North.csv if both entries
            // exist with that spelling.
            string match = Directory.Exists(result)
                ? Directory.EnumerateFileSystemEntries(result).Select(Path.GetFileName).FirstOrDefault(name => string.Equals(name, part, StringComparison.OrdinalIgnoreCase))
                : null;
            // Among several entries differing only in case, the first one enumerated wins.
            result = Path.Combine(result, match ?? part);
        }
        return result;
    }
}
