/*
 * Requests a URL for NDVI statistics of one field in one year, returning the DTO holding Url, or
 * null when the request fails.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetSentinelNDVIStatsURLRequest
    {
        /// <summary>
        /// Unlike the file listing request, year is required here and always sent.
        /// </summary>
        public static async Task<GetSentinelNDVIStatsURLResultDTO?> GetSentinelNDVIStatsURL(this MELLAREXServerConnection serverConnection, Guid farmID, Guid fieldID, int year)
        {
            var result = await serverConnection
                .SimpleServerRequest<GetSentinelNDVIStatsURLRequestDTO, GetSentinelNDVIStatsURLResultDTO>(
                    new GetSentinelNDVIStatsURLRequestDTO
                    {
                        FarmID = farmID,
                        FieldID = fieldID,
                        Year = year
                    }
                ).ConfigureAwait(false);

            // Null signals failure; a successful reply is returned without checking whether Url is
            // empty.
            return result.Success ? result.Result : null;
        }
    }

    public class GetSentinelNDVIStatsURLRequestDTO
    {
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        public int Year { get; set; }
    }

    public class GetSentinelNDVIStatsURLResultDTO
    {
        /// <summary>
        /// Defaults to string.Empty rather than null.
        /// </summary>
        public string Url { get; set; } = string.Empty;
    }
}
