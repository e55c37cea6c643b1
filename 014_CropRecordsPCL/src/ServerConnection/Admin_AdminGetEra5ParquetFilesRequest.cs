/*
 * Lists the ERA5 Parquet files stored under one ERA5 node key. The request carries only the node
 * key. The result is a list of file entries, each pairing an H3 cell index with the S3 key of its
 * file, and a failed call returns an empty list instead of null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetEra5ParquetFilesRequest
    {
        public static async Task<AdminGetEra5ParquetFilesResultDTO> GetAdminEra5ParquetFiles(
            this MELLAREXServerConnection serverConnection,
            string era5NodeKey)
        {
            AdminGetEra5ParquetFilesRequestDTO request = new AdminGetEra5ParquetFilesRequestDTO
            {
                Era5NodeKey = era5NodeKey
            };

            SRServerRequestResult<AdminGetEra5ParquetFilesResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetEra5ParquetFilesRequestDTO, AdminGetEra5ParquetFilesResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetEra5ParquetFilesResultDTO();
        }
    }

    public class AdminGetEra5ParquetFilesRequestDTO
    {
        public string Era5NodeKey { get; set; } = "";
    }

    public class AdminGetEra5ParquetFilesResultDTO
    {
        public List<Era5ParquetFileDTO> Files { get; set; } = new List<Era5ParquetFileDTO>();
    }

    public class Era5ParquetFileDTO
    {
        /// <summary>
        /// Same H3 index string form as AdminEra5DataRowDTO.H3Index.
        /// </summary>
        public string H3Index { get; set; } = "";
        public string S3Key { get; set; } = "";
    }
}
