/*
 * Exchanges an S3 object key for a download URL for an ERA5 Parquet file. The key goes into the
 * request DTO, the call runs without cancellation, and a failure comes back as a result with an
 * empty DownloadUrl rather than null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetEra5ParquetDownloadUrlRequest
    {
        public static async Task<AdminGetEra5ParquetDownloadUrlResultDTO> GetAdminEra5ParquetDownloadUrl(
            this MELLAREXServerConnection serverConnection,
            string s3Key)
        {
            AdminGetEra5ParquetDownloadUrlRequestDTO request = new AdminGetEra5ParquetDownloadUrlRequestDTO
            {
                S3Key = s3Key
            };

            SRServerRequestResult<AdminGetEra5ParquetDownloadUrlResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetEra5ParquetDownloadUrlRequestDTO, AdminGetEra5ParquetDownloadUrlResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetEra5ParquetDownloadUrlResultDTO();
        }
    }

    public class AdminGetEra5ParquetDownloadUrlRequestDTO
    {
        /// <summary>
        /// Era5ParquetFileDTO entries in the Parquet file listing expose an S3Key of the same
        /// string type, which can be passed here.
        /// </summary>
        public string S3Key { get; set; } = "";
    }

    public class AdminGetEra5ParquetDownloadUrlResultDTO
    {
        public string DownloadUrl { get; set; } = "";
    }
}
