/*
 * Downloads a LorbeBex CSV for a tick range into a destination path, passing along a download
 * processor and the column list. It returns the CRFileDownloadStatus from
 * SimpleServerDownloadFileWithStatusRequest directly, so there is no null path.
 */
using CropRecordsPCL.FileDownloads;

namespace CropRecordsPCL.ServerConnection
{
    public static class DownloadLorbeBexCSVRequest
    {
        public static async Task<CRFileDownloadStatus> DownloadLorbeBexCSV(this MELLAREXServerConnection serverConnection, string lorbeBexName, long startTicks, long endTicks, string destinationFilePath, CRFileDownloadProcessor processor, string csvColumns)
        {
            var dto = new DownloadLorbeBexCSVRequestDTO
            {
                LorbeBexName = lorbeBexName,
                StartTicks = startTicks,
                EndTicks = endTicks,
                DestinationFileName = Path.GetFileName(destinationFilePath),
                DestinationFilePath = destinationFilePath,
                CsvColumns = csvColumns
            };
            var result = await serverConnection.SimpleServerDownloadFileWithStatusRequest<DownloadLorbeBexCSVRequestDTO>(dto, processor).ConfigureAwait(false);
            return result;
        }
    }
}
