/*
 * Asks the server to upload standard maps for one field. The request is shaped the same way as in
 * JDRemoveStandardMaps2, with a company Guid, the local farm Guid, and the linked farm and org
 * IDs, plus a single field entry. It is sent through SimpleServerRequest, and the result DTO, or
 * null on a failed call, is returned.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class UploadStandardMaps2Request
    {
        /// <summary>
        /// Takes both local and linked IDs for the farm and field. AllFields is false, so the one
        /// field is added to the request.
        /// </summary>
        public static async Task<JDUploadStandardMaps2ResultDTO?> UploadStandardMaps2(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            Guid farmID,
            string jdFarmID,
            string jdOrgID,
            Guid fieldID,
            string jdFieldID
            )
        {
            var request = new JDUploadStandardMaps2RequestDTO()
            {
                CompanyID = companyID,
                AllFields = false,
                FarmID = farmID,
                JDFarmID = jdFarmID,
                JDOrgID = jdOrgID
            };
            // The field entry carries both the local Guid and the linked string ID, so the request
            // identifies the field on each side.
            request.Fields.Add(new ServerSync_JohnDeere_UploadStandardMaps_Field_Request_V1()
            {
                FieldID = fieldID,
                JDFieldID = jdFieldID
            });

            var result = await serverConnection.SimpleServerRequest<JDUploadStandardMaps2RequestDTO,JDUploadStandardMaps2ResultDTO>(request).ConfigureAwait(false);

            // A null return means only that the call wrapper failed; server-side errors come back
            // inside a non-null result.
            if(!result.Success)
                return null;

            return result.Result;
        }
    }
}
