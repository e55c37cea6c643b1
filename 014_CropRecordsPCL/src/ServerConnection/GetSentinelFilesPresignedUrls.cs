/*
 * Asks the server for presigned URLs for a set of Sentinel file paths under one farm and field.
 * The caller's path list goes into the request DTO, and the reply maps strings to strings, or is
 * null when the request fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetSentinelFilesPresignedUrlsRequest
    {
        public static async Task<GetSentinelFilesPresignedUrlsResultDTO?> GetSentinelFilesPresignedUrls(this MELLAREXServerConnection serverConnection, Guid farmID, Guid fieldID, List<string> filePaths)
        {
            var result = await serverConnection
                .SimpleServerRequest<GetSentinelFilesPresignedUrlsRequestDTO, GetSentinelFilesPresignedUrlsResultDTO>(
                    new GetSentinelFilesPresignedUrlsRequestDTO
                    {
                        FarmID = farmID,
                        FieldID = fieldID,
                        FilePaths = filePaths
                    }
                ).ConfigureAwait(false);

            return result.Success ? result.Result : null;
        }
    }


    public class GetSentinelFilesPresignedUrlsRequestDTO
    {
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        /// <summary>
        /// Assigning the caller's list here stores that same list object, not a copy.
        /// </summary>
        public List<string> FilePaths { get; set; } = new();
    }

    public class GetSentinelFilesPresignedUrlsResultDTO
    {
        /// <summary>
        /// The method does not check that each requested path has an entry here.
        /// </summary>
        public Dictionary<string, string> PresignedUrls { get; set; } = new();
    }
}
