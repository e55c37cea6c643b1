/*
 * Requests a URL for Sentinel tile information for one field and year. Its request and result DTOs
 * have the same shape as the NDVI statistics pair.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetSentinelTileInfoURLRequest
    {
        public static async Task<GetSentinelTileInfoURLResultDTO?> GetSentinelTileInfoURL(this MELLAREXServerConnection serverConnection, Guid farmID, Guid fieldID, int year)
        {
            var result = await serverConnection
                .SimpleServerRequest<GetSentinelTileInfoURLRequestDTO, GetSentinelTileInfoURLResultDTO>(
                    new GetSentinelTileInfoURLRequestDTO
                    {
                        FarmID = farmID,
                        FieldID = fieldID,
                        Year = year
                    }
                ).ConfigureAwait(false);

            // Returns null on failure; a successful reply comes back as is, even if Url was left
            // empty.
            return result.Success ? result.Result : null;
        }
    }

    public class GetSentinelTileInfoURLRequestDTO
    {
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        public int Year { get; set; }
    }

    public class GetSentinelTileInfoURLResultDTO
    {
        /// <summary>
        /// Starts as string.Empty, so Url is not null on a new result.
        /// </summary>
        public string Url { get; set; } = string.Empty;
    }
}
