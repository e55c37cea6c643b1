/*
 * Sends an edit of one field's living-report settings, identified by field, farm and company IDs,
 * to the server. The extension method copies its nine arguments into
 * ServerSync_EditLivingReportField_Request_DTO and sends it through SimpleServerRequest. It
 * returns null on a failed request, and otherwise returns the server's result.
 */
using System;




using System.Threading.Tasks;

using CropRecordsPCL.ServerConnection;

using CropRecordsPCL.Sync;



namespace CropRecordsPCL.ServerConnection

{
    /// <summary>

    /// Extension class for the ServerConnection object

    /// Which handles the outgoing request and incoming response

    /// </summary>

    public static class EditLivingReportField1

    {

        /// <summary>

        /// EditLivingReportField

        /// </summary>

        /// <param name="serverConnection"></param>

        /// <param name="fieldID"></param>

        /// <param name="farmID"></param>

        /// <param name="companyID"></param>

        /// <param name="annualAcres"></param>

        /// <param name="springSwatMapArea"></param>

        /// <param name="fallSwatMapArea"></param>

        /// <param name="active"></param>

        /// <param name="startDate"></param>

        /// <param name="endDate"></param>

        /// <returns></returns>

        public async static Task<ServerSync_EditLivingReportField_Result_DTO> EditLivingReportField(

                this MELLAREXServerConnection serverConnection, Guid fieldID, Guid farmID, Guid companyID, double? annualAcres, double? springSwatMapArea, double? fallSwatMapArea, bool? active, DateTime startDate, DateTime endDate)

        {

            // The three area values and the active flag are nullable and go into the request
            // unchanged, null included. The start and end dates are always required values.
            ServerSync_EditLivingReportField_Request_DTO data = new ServerSync_EditLivingReportField_Request_DTO()

            {

                FieldID = fieldID,

                FarmID = farmID,

                CompanyID = companyID,

                AnnualAcres = annualAcres,

                SpringSwatMapArea = springSwatMapArea,

                FallSwatMapArea = fallSwatMapArea,

                Active = active,

                StartDate = startDate,

                EndDate = endDate,

            };



            // ConfigureAwait(false) lets the continuation run without the caller's synchronization
            // context.
            var result = await serverConnection.SimpleServerRequest<ServerSync_EditLivingReportField_Request_DTO, ServerSync_EditLivingReportField_Result_DTO>(data).ConfigureAwait(false);

            // Only the transport Success flag is tested. The result object is returned exactly as
            // received.
            if (!result.Success)

            {

                return null;

            }

            else

            {

                return result.Result;

            }

        }

    }

}
