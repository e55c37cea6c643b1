/*
 * Asks the server for a share link to one node's graph Parquet data, sending the node key in the
 * request DTO and waiting without cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminDownloadSwatGraphParquetRequest
    {
        public static async Task<AdminDownloadSwatGraphParquetResultDTO> AdminDownloadSwatGraphParquet(
            this MELLAREXServerConnection serverConnection,
            string nodeKey)
        {
            AdminDownloadSwatGraphParquetRequestDTO requestDto = new AdminDownloadSwatGraphParquetRequestDTO
            {
                NodeKey = nodeKey
            };

            SRServerRequestResult<AdminDownloadSwatGraphParquetResultDTO> result =
                await serverConnection.SimpleServerRequest<AdminDownloadSwatGraphParquetRequestDTO, AdminDownloadSwatGraphParquetResultDTO>(
                    requestDto, CancellationToken.None).ConfigureAwait(false);

            // A failed request yields a fresh result whose ShareLink is the empty string, so a
            // failure shows up as an empty link rather than null.
            return result.Success == true ? result.Result : new AdminDownloadSwatGraphParquetResultDTO();
        }
    }
}
