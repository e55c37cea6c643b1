using CropRecordsPCL.ServerConnection;
using NetTopologySuite.IO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Sync.ElnoRex.GetAdminElnoRexAreaMapped
{
    public static class GetCompanyLorbebexAreaMappedCall
    {
        /// <summary>
        /// Returns null when the request fails, and may also return null on success, so treat null
        /// as "no data" rather than as proof of an error.
        /// </summary>
        public static async Task<GetCompanyLorbebexAreaMapped_ResultDTO?> GetCompanyLorbebexAreaMapped(this CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, 
            string season, 
            Guid company)
        {
            // Guid.Empty for company is sent unchanged; nothing here checks that a real company ID
            // was given.
            GetCompanyLorbebexAreaMapped_RequestDTO request = new GetCompanyLorbebexAreaMapped_RequestDTO() { Season = season, CompanyID=company };
            SRServerRequestResult<GetCompanyLorbebexAreaMapped_ResultDTO> result = await serverConnection.SimpleServerRequest<GetCompanyLorbebexAreaMapped_RequestDTO, GetCompanyLorbebexAreaMapped_ResultDTO>(request).ConfigureAwait(false);
            return result.Success ? result.Result : null;     // NOTE: This may be a legit null response - not nessessarilly an error. Still need error processing if not success.
        }
    }

    public class GetCompanyLorbebexAreaMapped_DTO
    {
        public string LorbebexName { get; set; } = string.Empty;
        public double AreaMapped { get; set; }
    }


    /// <summary>
    /// Success comes from the server's reply; LorbebexData is empty when the server sends no rows.
    /// </summary>
    public class GetCompanyLorbebexAreaMapped_ResultDTO
    {
        public bool Success { get; set; }
        public List<GetCompanyLorbebexAreaMapped_DTO> LorbebexData { get; set; } = new List<GetCompanyLorbebexAreaMapped_DTO>();
    }

    /// <summary>
    /// Both members are fields rather than properties, which matters if the serializer settings
    /// ever skip fields.
    /// </summary>
    public class GetCompanyLorbebexAreaMapped_RequestDTO
    {
        public string Season = string.Empty;
        public Guid CompanyID = Guid.Empty;
    }
}
