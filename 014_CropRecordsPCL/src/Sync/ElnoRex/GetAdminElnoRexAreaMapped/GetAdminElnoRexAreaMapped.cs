/*
 * Extension method on the server connection that asks for the mapped area per name for one season,
 * plus its request and reply shapes. The request goes through SimpleServerRequest, and the typed
 * reply comes back only when the transport reports success.
 */
using CropRecordsPCL.ServerConnection;
using NetTopologySuite.IO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Sync.ElnoRex.GetAdminElnoRexAreaMapped
{
    public static class GetAdminElnoRexAreaMappedCall
    {
        public static async Task<GetAdminLorbebexAreaMapped_ResultDTO?> GetAdminLorbebexAreaMapped(this CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, string season)
        {
            // Season text goes in unchanged, with no check for empty or null.
            GetAdminLorbebexAreaMapped_RequestDTO request = new GetAdminLorbebexAreaMapped_RequestDTO() { Season = season };
            SRServerRequestResult<GetAdminLorbebexAreaMapped_ResultDTO> result = await serverConnection.SimpleServerRequest<GetAdminLorbebexAreaMapped_RequestDTO, GetAdminLorbebexAreaMapped_ResultDTO>(request).ConfigureAwait(false);
            return result.Success ? result.Result : null;     // NOTE: This may be a legit null response - not nessessarilly an error. Still need error processing if not success.
        }
    }

    public class GetAdminLorbebexAreaMapped_DTO
    {
        public string LorbebexName { get; set; } = string.Empty;
        public double AreaMapped { get; set; }
    }


    public class GetAdminLorbebexAreaMapped_ResultDTO
    {
        public bool Success { get; set; }
        /// <summary>
        /// Starts empty, so a reply without rows still yields a list rather than null.
        /// </summary>
        public List<GetAdminLorbebexAreaMapped_DTO> LorbebexData { get; set; } = new List<GetAdminLorbebexAreaMapped_DTO>();
    }

    public class GetAdminLorbebexAreaMapped_RequestDTO
    {
        public string Season = string.Empty;
    }
}
