using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.FileSync
{
    /// <summary>
    /// Used by MakeSureDirectoryExists_RequestPic to return the results of the operation,
    /// Since we could request many updates if it fetches multiple files in the directory, we don't have a good
    /// way to return those so we will instead have it run the fast updates inside it, but it will also return them
    /// so that they can be used a second time if needed for reloading the edit window of a specific
    /// purchase or whatever corresponds to that fast update.  This is a quick fix to an issue with pictures,
    /// though they use Fast Updates to update their attached rows, and that is why this is needed.
    /// </summary>
    public class CreateDirectoryOrRequestFileResult
    {
        public bool Success;
        public bool CopiedFileToTheDirectory;
        /// <summary>
        /// This starts as an empty list, so readers never see null unless it is replaced.
        /// </summary>
        public List<IBaseRow_FastUpdate3> FastUpdates = new List<IBaseRow_FastUpdate3>();
    }
}
