/*
 * Defines the abstract contract that a sync topic's storage backend implements: mapping relative
 * paths to full read and write paths, checking whether files exist, and finalizing writes. It also
 * defines two small path pairs that serialize themselves to JSON for logging.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public abstract class FileSyncTopicAdapter : IDisposable
    {
        public abstract bool FileExists(string relativePath);
        /// <summary>
        /// Hands out the location to write to; the same FileWritePath is later passed to
        /// FinalizeFileWrite.
        /// </summary>
        public abstract FileWritePath GetFileWritePath(string relativePath);
        public abstract FileReadPath GetFileReadPath(string relativePath);
        /// <summary>
        /// Batch form of GetFileReadPath, for several relative paths at once.
        /// </summary>
        public abstract List<FileReadPath> GetFileReadPaths(List<string> relativePaths);

        /// <summary>
        /// The meaning of the returned bool is set by each implementation.
        /// </summary>
        public abstract Task<bool> FinalizeFileWrite(FileWritePath fileWritePath);

        public abstract void Dispose();
    }

    public class FileWritePath
    {
        public string FullPath { get; set; } = "";

        public string RelativePath { get; set; } = "";

        public FileWritePath(string fullPath, string relativePath)
        {
            FullPath = fullPath;
            RelativePath = relativePath;
        }
        /// <summary>
        /// Renders both paths as a JSON object through Newtonsoft.Json, for example
        /// {"FullPath":"...","RelativePath":"..."}.
        /// </summary>
        public override string ToString()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }


    public class FileReadPath
    {
        public string FullPath { get; set; } = "";

        public string RelativePath { get; set; } = "";

        public FileReadPath(string fullPath, string relativePath)
        {
            FullPath = fullPath;
            RelativePath = relativePath;
        }
        public override string ToString()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }

}
