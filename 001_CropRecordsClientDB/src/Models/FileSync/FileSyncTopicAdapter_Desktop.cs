/*
 * Resolves a sync topic's relative file paths onto the local disk and keeps every resolved path
 * inside the topic's folder. Each lookup joins FolderPath with the relative path and checks the
 * result with IsInsideTopicFolder. FileExists answers false for an outside path, while the read
 * and write path getters go through CombineInTopicFolder and throw instead. Write paths point
 * straight at the file's place in the folder, so finalizing a write has nothing left to do.
 */
using CropRecordsPCL.Models.FileSync;
using System.Threading.Tasks;
using CropRecordsClientDB.Database;
using System.IO;

namespace CropRecordsClientDB.Models.FileSync
{
    public class FileSyncTopicAdapter_Desktop : FileSyncTopicAdapter
    {
        private IFileSyncTopic fileSyncTopic;
        public FileSyncTopicAdapter_Desktop(IFileSyncTopic fileSyncTopic) : base()
        {
            this.fileSyncTopic = fileSyncTopic; 
        }

        /// <summary>
        /// A path that leaves the topic folder gets false rather than an exception, so an existence
        /// probe on bad input simply answers no.
        /// </summary>
        public override bool FileExists(string relativePath)
        {
            string combined = Path.Combine(this.fileSyncTopic.FolderPath.ToString(), relativePath);
            if (!IsInsideTopicFolder(combined))
            {
                return false;
            }
            return System.IO.File.Exists(combined);
        }

        /// <summary>
        /// GetFullPath resolves '.' and '..' segments. For folder C:\Topics\A and relative path
        /// ..\B\x.txt, the full path is C:\Topics\B\x.txt, which does not start with C:\Topics\A\
        /// and is rejected. Path.Combine returns a rooted relativePath unchanged, so absolute
        /// inputs face the same check.
        /// </summary>
        private bool IsInsideTopicFolder(string combinedPath)
        {
            string folder = this.fileSyncTopic.FolderPath.ToString();
            // An empty or null folder string is treated as the current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string full = Path.GetFullPath(combinedPath);
            // The trailing separator stops a sibling such as C:\Topics\AB from passing as inside
            // C:\Topics\A.
            string prefix = Path.EndsInDirectorySeparator(baseFull) ? baseFull : baseFull + Path.DirectorySeparatorChar;
            // The second test admits the folder itself, for example relative path "" or ".", whose
            // full path has no trailing separator; both tests ignore case.
            return full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                || string.Equals(full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), baseFull.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Both the read and write getters rely on this throw, so they never hand out a path
        /// outside the folder.
        /// </summary>
        private string CombineInTopicFolder(string relativePath)
        {
            string combined = Path.Combine(this.fileSyncTopic.FolderPath.ToString(), relativePath);
            if (!IsInsideTopicFolder(combined))
            {
                throw new UnauthorizedAccessException("Path is outside the topic folder: " + relativePath);
            }
            return combined;
        }

        public override FileWritePath GetFileWritePath(string relativePath)
        {
            return new FileWritePath(CombineInTopicFolder(relativePath), relativePath);
        }

        /// <summary>
        /// Returns true without doing any work, because the write path is already the file's final
        /// place in the topic folder.
        /// </summary>
        public override async Task<bool> FinalizeFileWrite(FileWritePath fileWritePath)
        {
            return true;
        }

        public override FileReadPath GetFileReadPath(string relativePath)
        {
            return new FileReadPath(CombineInTopicFolder(relativePath), relativePath);
        }

        /// <summary>
        /// The result keeps the input order. A single path outside the folder throws, and then no
        /// list is returned.
        /// </summary>
        public override List<FileReadPath> GetFileReadPaths(List<string> relativePaths)
        {
            List<FileReadPath> retval = new List<FileReadPath>();
            foreach(string relativePath in relativePaths)
            {
                retval.Add(new FileReadPath(CombineInTopicFolder(relativePath), relativePath));
            }
            return retval;
        }

        public override void Dispose()
        {

        }
    }
}
