/*
 * Builds one request row per file from its ID and size and sends the whole list in a single
 * request. It returns the result, or null when the wrapper reports failure.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncFileUploadsRequiredRequest
    {
        public async static Task<GetFileSyncFileUploadsRequiredResultDTO> GetFileSyncFileUploadsRequired(this MELLAREXServerConnection serverConnection, List<FileSyncFileIDAndSize> Files, CancellationToken cancellationToken)
        {
            GetFileSyncFileUploadsRequiredRequestDTO request_DTO = new GetFileSyncFileUploadsRequiredRequestDTO();

            // An empty Files list still sends a request with an empty FileList, while a null list
            // throws in the foreach before anything is sent.
            foreach (FileSyncFileIDAndSize file in Files)
            {
                // FileSyncFileID is copied into FileSyncServerFileID; no other row fields are set
                // here.
                FileSyncServerFileUploadsRequiredRequestRow_V1 req_Row = new FileSyncServerFileUploadsRequiredRequestRow_V1() { FileSyncServerFileID = file.FileSyncFileID, FileSize = file.FileSize };
                request_DTO.FileList.Add(req_Row);
            }

            //send request to server
            SRServerRequestResult<GetFileSyncFileUploadsRequiredResultDTO> result = await serverConnection.SimpleServerRequest<GetFileSyncFileUploadsRequiredRequestDTO, GetFileSyncFileUploadsRequiredResultDTO>(request_DTO, cancellationToken).ConfigureAwait(false);

            // A non-null result can still have Errors set, because only the wrapper's Success is
            // checked here.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
