/*
 * Sends an edit of one consultant group's ID, name and VR expiry to the server and returns the
 * server's copy of those values. The extension method copies its three arguments into the request
 * DTO and sends it through the connection's generic SimpleServerRequest. It returns null when that
 * request fails, and otherwise returns the deserialized result.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class ConsultantGroupManagementEditConsultantGroupRequestDTO
    {
        public ConsultantGroupManagementEditConsultantGroupRequestDTO()
        {
        }
        public Guid CompanyID { get; set; } = Guid.Empty;
        public long VRExpiry { get; set; }
        public string CompanyName { get; set; } = "";
    }

    public class ConsultantGroupManagementEditConsultantGroupResultDTO
    {
        /// <summary>
        /// Errors arrives inside a successful response and the extension method never reads it, so
        /// a non-null result can still report a problem.
        /// </summary>
        public bool Errors { get; set; }
        public long VRExpiry { get; set; } = 0;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CompanyName { get; set; } = "";
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class ConsultantGroupManagementEditConsultantGroupRequest
    {
        /// <summary>
        /// ConsultantGroupManagementEditConsultantGroup
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="companyID"></param>
        /// <param name="companyName"></param>
        /// <param name="vrExpiry"></param>
        /// <returns></returns>
        public async static Task<ConsultantGroupManagementEditConsultantGroupResultDTO> ConsultantGroupManagementEditConsultantGroup(
                this MELLAREXServerConnection serverConnection,
                Guid companyID,
                string companyName,
                long vrExpiry)
        {

            ConsultantGroupManagementEditConsultantGroupRequestDTO data = new ConsultantGroupManagementEditConsultantGroupRequestDTO()
            {
                CompanyID = companyID,
                CompanyName = companyName,
                VRExpiry = vrExpiry,
            };

            // ConfigureAwait(false) lets the code after the await run without going back to the
            // caller's synchronization context.
            var result = await serverConnection.SimpleServerRequest<ConsultantGroupManagementEditConsultantGroupRequestDTO, 
                                                                ConsultantGroupManagementEditConsultantGroupResultDTO>(data).ConfigureAwait(false);

            // Only the transport-level Success flag is tested here. A null return therefore means
            // the request itself failed, and any failure the server reports comes back as an
            // ordinary result.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
