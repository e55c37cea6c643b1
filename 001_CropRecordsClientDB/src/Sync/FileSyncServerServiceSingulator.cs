using System.IO.Pipes;
using System.Text.Json;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.IO;

namespace CropRecordsClientDB.Sync
{
    /// <summary>
    /// This class insures that only 1 instance of the windows form fileSyncServer runs.
    /// </summary>
    public static class FileSyncServerServiceSingulator
    {

        /// <summary>
        /// Creates a lock for this directory if this folder is unlocked.
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static bool LockIfAnotherAppIsntRunning(string folderPath)
        {

            if (System.IO.Directory.Exists(folderPath) == false)
            {
                return false;
            }
            var lockFilePath = System.IO.Path.Combine(folderPath, "FileSyncLock.lock");
            try
            {
                 
                // An exclusive open (FileShare.None) is the lock. It lasts as long as the stream
                // stays open. The stream is kept in lockeddirectories so it is neither closed nor
                // collected.
                var file = System.IO.File.Open(lockFilePath, FileMode.OpenOrCreate, System.IO.FileAccess.Read, FileShare.None);
                // Calling this twice for the same folder in one process throws on the duplicate
                // key, and the catch then returns false.
                lockeddirectories.Add(lockFilePath, file);
                return true;
            }
            catch
            {
                //if we get get a "is being used by another process" (HRESULT:0x80070020) error, it means another process has control of the file.
                return false;
            }         
        }
       

       static Dictionary<string, System.IO.FileStream> lockeddirectories = new Dictionary<string, FileStream>();
        


    }
}
