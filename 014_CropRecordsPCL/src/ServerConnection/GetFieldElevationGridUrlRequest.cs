using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFieldElevationGridUrlRequest
    {
        /// <summary>
        /// Gets the elevation grid download URLs for a given field.
        /// </summary>
        /// <param name="serverConnection">The server connection.</param>
        /// <param name="companyId">The company GUID.</param>
        /// <param name="farmId">The farm GUID.</param>
        /// <param name="fieldId">The field GUID.</param>
        /// <returns>The URLs result DTO or null on failure.</returns>
        public static async Task<GetFieldElevationGridUrlResultDTO?> GetFieldElevationGridUrl(this MELLAREXServerConnection serverConnection, Guid companyId, Guid farmId, Guid fieldId)
        {
            // The three ids are copied as given. Any id left at Guid.Empty is sent as the empty
            // GUID.
            var req = new GetFieldElevationGridUrlRequestDTO()
            {
                CompanyId = companyId,
                FarmId = farmId,
                FieldId = fieldId
            };

            var ret = await serverConnection.SimpleServerRequest<GetFieldElevationGridUrlRequestDTO, GetFieldElevationGridUrlResultDTO>(req).ConfigureAwait(false);

            // On transport failure the caller gets null rather than a DTO with empty URLs.
            if (!ret.Success)
            {
                return null;
            }

            return ret.Result;
        }
    }

    public class GetFieldElevationGridUrlRequestDTO
    {
        public Guid CompanyId { get; set; } = Guid.Empty;
        public Guid FarmId { get; set; } = Guid.Empty;
        public Guid FieldId { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// There is no Success flag on this DTO, so the Errors flag and the three empty-string URL
    /// defaults are the only signs of a failed lookup.
    /// </summary>
    public class GetFieldElevationGridUrlResultDTO
    {
        public bool Errors { get; set; }
        /// <summary>
        /// Each URL defaults to an empty string, so a missing URL reads as "" rather than null.
        /// </summary>
        public string GrdUrl { get; set; } = string.Empty;
        public string GdwUrl { get; set; } = string.Empty;
        public string ColTabUrl { get; set; } = string.Empty;
    }
}
