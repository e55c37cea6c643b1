/*
 * Sets company permission flags in one request. The flags are nullable, so a caller can send
 * either flag alone, and an omitted one goes as null instead of false. The request and result
 * derive from BaseRequestDTO and BaseResultDTO<object>; the obsolete Rx-export DTOs point to them.
 */
using CropRecordsPCL.Models;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class SetCompanyPermissions
    {
        /// <summary>
        /// Both flags default to null, so calling with only rxExportEnabled sends
        /// TelveVexReportingEnabled as null rather than false. Returns null when the request fails.
        /// </summary>
        public static async Task<SetCompanyPermissionsResultDTO> SetCompanyPermissionsAsync(this MELLAREXServerConnection serverConnection, Guid companyId, bool? rxExportEnabled = null, bool? telveVexReportingEnabled = null)
        {
            var request = new SetCompanyPermissionsRequestDTO
            {
                CompanyID = companyId,
                RxExportEnabled = rxExportEnabled,
                TelveVexReportingEnabled = telveVexReportingEnabled,
            };

            var result = await serverConnection.SimpleServerRequest<SetCompanyPermissionsRequestDTO, SetCompanyPermissionsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    /// <summary>
    /// Uses public fields rather than properties. RxExportEnabled and TelveVexReportingEnabled have
    /// three values: true, false and null for "not given".
    /// </summary>
    public class SetCompanyPermissionsRequestDTO : BaseRequestDTO
    {
        public Guid CompanyID;
        public bool? RxExportEnabled;
        public bool? TelveVexReportingEnabled;
    }
    public class SetCompanyPermissionsResultDTO : BaseResultDTO<object>
    {
    }
}
