/*
 * Requests the list of Sentinel file names stored for a field, optionally narrowed to one year. It
 * returns the result DTO, or null when the request fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetListOfSentinelFilesRequest
    {
        /// <summary>
        /// year defaults to null, which leaves Year unset in the request DTO; a value such as 2023
        /// is placed in Year as is.
        /// </summary>
        public static async Task<GetListOfSentinelFilesResultDTO?> GetListOfSentinelFiles(this MELLAREXServerConnection serverConnection, Guid farmID, Guid fieldID, int? year = null)
        {
            var result = await serverConnection
                .SimpleServerRequest<GetListOfSentinelFilesRequestDTO, GetListOfSentinelFilesResultDTO>(
                    new GetListOfSentinelFilesRequestDTO
                    {
                        FarmID = farmID,
                        FieldID = fieldID,
                        Year = year
                    }
                ).ConfigureAwait(false);

            return result.Success ? result.Result : null;
        }

    }

    public class GetListOfSentinelFilesRequestDTO
    {
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        public int? Year { get; set; }
    }

    public class GetListOfSentinelFilesResultDTO
    {
        /// <summary>
        /// Initialised empty, so Files is not null on a freshly constructed result.
        /// </summary>
        public List<string> Files { get; set; } = new();
    }
}
