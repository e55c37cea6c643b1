/*
 * Edits or deletes a consultant group's address on the server. The extension method wraps the
 * company id, a delete flag and an address object from the sync layer into one request, sends it
 * through SimpleServerRequest, and returns the server's result, or null when the request wrapper
 * reports failure.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;




namespace CropRecordsPCL.ServerConnection
{
    public class ConsultantGroupManagementEditConsultantGroupAddressRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Sent alongside CompanyAddress. Both travel in the same request whether Delete is true or
        /// false.
        /// </summary>
        public bool Delete { get; set; }

        /// <summary>
        /// No initializer, so this stays null unless set; the extension method passes the caller's
        /// object through as is.
        /// </summary>
        public CropRecordsPCL.Sync.ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 CompanyAddress { get; set; }



    }


    /// <summary>
    /// Unlike most result DTOs here it has no Success field; Errors and the returned CompanyAddress
    /// are all the caller gets.
    /// </summary>
    public class ConsultantGroupManagementEditConsultantGroupAddressResultDTO
    {
        public bool Errors { get; set; }

        public Guid CompanyID { get; set; } = Guid.Empty;

        public CropRecordsPCL.Sync.ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 CompanyAddress { get; set; }

    }

    public static class ConsultantGroupManagementEditConsultantGroupAddressRequest
    {
        public static async Task<ConsultantGroupManagementEditConsultantGroupAddressResultDTO> ConsultantGroupManagementEditConsultantGroupAddress(this MELLAREXServerConnection serverConnection, Guid companyID, bool delete, CropRecordsPCL.Sync.ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 companyAddressV1)
        {

            var requestDTO = new ConsultantGroupManagementEditConsultantGroupAddressRequestDTO()
            {
                CompanyID = companyID,
                Delete = delete,
                CompanyAddress = companyAddressV1
            };

            var requestResult = await serverConnection.SimpleServerRequest<ConsultantGroupManagementEditConsultantGroupAddressRequestDTO, ConsultantGroupManagementEditConsultantGroupAddressResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
