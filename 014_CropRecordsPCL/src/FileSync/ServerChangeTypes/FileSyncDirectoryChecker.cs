/*
 * Compares a directory's sync record with the directory on disk and updates the record when the
 * name or the existence differs. The record is either saved at once or left for the caller,
 * depending on delaySaving.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Scrutor;

namespace CropRecordsPCL.FileSync.ServerChangeTypes
{
    /// <summary>
    /// FileSyncDirectoryChecker - service for Directories
    /// </summary>
    [SRDISingleton]
    public class FileSyncDirectoryChecker
    {
        ICRIO cfp;

        public FileSyncDirectoryChecker(ICRIO crIO)
        {
            cfp = crIO;
			}

        /// <summary>
        /// Returns true only when the record changed and saving was delayed; after an immediate
        /// save it returns false.
        /// </summary>
        public async Task<bool> CheckIfDirectoryChanged(IFileSyncFile fileSyncFile, bool delaySaving)
        {
			var retval = false;
			ICRDirectoryInfo di = cfp.Directory.GetDirectoryInfo(fileSyncFile.FilePath);

			if (di.Exists && di.Name != fileSyncFile.FileName)
			{
				fileSyncFile.FileName = di.Name;
				fileSyncFile.Changed = true;
				fileSyncFile.Replacing = false;

				fileSyncFile.AddLineToOpDiagnostics("Trace1050:CheckIfDirectoryChanged - di.Exists, casing changed ");
				retval = true;
			}

			// Fires when existence disagrees with Deleted, for example Deleted false while the
			// directory is missing. Unless LockDirectory is set, Deleted then becomes true and the
			// checksum empty; a locked record is only flagged Changed.
			if (di.Exists != !fileSyncFile.Deleted)
			{
				fileSyncFile.Changed = true;
				fileSyncFile.Replacing = false;
				if (!fileSyncFile.LockDirectory)
				{
					if (di.Exists)
					{
						fileSyncFile.Deleted = false;
					}
					else
					{
						fileSyncFile.Deleted = true;
						fileSyncFile.SHA1Checksum = "";
					}
				}
				fileSyncFile.AddLineToOpDiagnostics("Trace1051:CheckIfDirectoryChanged - di.Exists != fileSyncFile.Deleted ");
				retval = true;
			}
			if (retval)
			{
				if (!delaySaving)
				{
					await fileSyncFile.SaveAsync().ConfigureAwait(false);
					retval = false;
				}
			}
			return retval;

		}
	}
}
