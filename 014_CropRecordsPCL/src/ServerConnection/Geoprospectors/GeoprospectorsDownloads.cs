/*
 * Extension method that asks the server for the download URL of one data record, identified by its
 * id, through a single call the caller cannot cancel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.Geoprospectors
{
    public static class GetGeoprospectorsDownloads
    {
        public static async Task<GetGeoprospectorsDownloadUrlResult> GetGeoprospectorsDownloadUrl(this MELLAREXServerConnection serverConnection, Guid dataId)
        {
            var request = new GetGeoprospectorsDownloadUrlRequest { DataId = dataId };
            var result = await serverConnection.SimpleServerRequest<GetGeoprospectorsDownloadUrlRequest, GetGeoprospectorsDownloadUrlResult>(request, CancellationToken.None).ConfigureAwait(false);

            // Null means the call itself failed; a returned result can still carry Success false
            // and the empty default URL.
            return !result.Success ? null : result.Result;
        }
    }

    // Get Geoprospectors Download
    public class GetGeoprospectorsDownloadUrlResult
    {
        public bool Success { get; set; }
        public string DownloadUrl { get; set; } = string.Empty;
    }
    public class GetGeoprospectorsDownloadUrlRequest
    {
        public Guid DataId { get; set; } = Guid.Empty;
    }
}
