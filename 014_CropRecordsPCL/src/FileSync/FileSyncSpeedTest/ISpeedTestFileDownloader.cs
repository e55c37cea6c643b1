/*
 * Runs a download speed test over a list of path and checksum entries. computeCheckSums toggles
 * checksum work, and credentials come from the passed CredentialsManager.
 */
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.FileSyncSpeedTest;

public interface ISpeedTestFileDownloader
{
    Task<SpeedTestFileDownloader_Result> RunSpeedTest(CredentialsManager credentialsManager, List<DownloadPathAndCheckSum> downloadPaths, bool computeCheckSums);
}
