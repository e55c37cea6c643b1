/*
 * Fetches the full record of one consultant group by its CompanyID: status flags, VR expiry,
 * users, addresses, sync directory names and test farm requests. The extension method wraps the ID
 * in the request DTO and sends it through SimpleServerRequest. It returns null if the request
 * fails, and otherwise returns the server's result as deserialized.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class ConsultantGroupManagementGetConsultantGroupRequestDTO
    {
        public ConsultantGroupManagementGetConsultantGroupRequestDTO()
        {
        }
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    public class ConsultantGroupManagementGetConsultantGroupResultDTO
    {
        /// <summary>
        /// Errors, Disabled and the two reporting flags are plain values set by the server. Nothing
        /// in this code interprets them, so callers must check Errors even when the result is not
        /// null.
        /// </summary>
        public bool Errors { get; set; }
        public bool Disabled { get; set; }
        public long VRExpiry { get; set; } = 0;
        public bool RxExportEnabled { get; set; } = false;
        public bool TelveVexReportingEnabled { get; set; } = false;
        /// <summary>
        /// All three collections start as empty lists, so a default-constructed result can be
        /// enumerated without a null check.
        /// </summary>
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1> UserList { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1>();
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1> Addresses { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1>();
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CompanyName { get; set; } = "";
        public string FileSyncRootDirectoryName { get; set; } = "";
        public string FileSyncDirectoryName { get; set; } = "";
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CreateTestFarmRequest_V1> TestFarmRequests { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CreateTestFarmRequest_V1>();
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class ConsultantGroupManagementGetConsultantGroupRequest
    {
        /// <summary>
        /// ConsultantGroupManagementGetConsultantGroup
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public async static Task<ConsultantGroupManagementGetConsultantGroupResultDTO> ConsultantGroupManagementGetConsultantGroup(
                this MELLAREXServerConnection serverConnection, 
                Guid companyID)
        {

            // Only CompanyID is sent. Passing Guid.Empty sends the same value the request DTO
            // holds when the property is left unset.
            ConsultantGroupManagementGetConsultantGroupRequestDTO data = new ConsultantGroupManagementGetConsultantGroupRequestDTO()
            {
                CompanyID = companyID,
            };

            // ConfigureAwait(false) keeps the code after the await off the caller's
            // synchronization context.
            var result = await serverConnection.SimpleServerRequest<ConsultantGroupManagementGetConsultantGroupRequestDTO, 
                                                                ConsultantGroupManagementGetConsultantGroupResultDTO>(data).ConfigureAwait(false);

            // The transport Success flag alone decides between returning null and returning the
            // deserialized result.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

}
