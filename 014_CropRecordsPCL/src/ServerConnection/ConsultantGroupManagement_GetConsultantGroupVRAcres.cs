/*
 * Requests the VR acres of a consultant group over a range set by two dates. The result holds the
 * company's addresses and per-farm VR results. Both dates are split into year, month and day
 * integers inside the request DTO. The extension method copies its seven arguments into that DTO
 * and sends it through SimpleServerRequest. It returns null when the request fails, and otherwise
 * returns the deserialized result.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request to get VR acres for a consultant group over a date range
    /// </summary>
    public class ConsultantGroupManagementGetConsultantGroupVRAcresRequestDTO
    {
        public ConsultantGroupManagementGetConsultantGroupVRAcresRequestDTO()
        {
        }
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// The date parts are plain ints copied without checks. For example, 2024, 2, 30 is sent
        /// exactly as given, and no DateTime is built here.
        /// </summary>
        public int Year1 { get; set; }
        public int Month1 { get; set; }
        public int Day1 { get; set; }
        public int Year2 { get; set; }
        public int Month2 { get; set; }
        public int Day2 { get; set; }
    }

    public class ConsultantGroupManagementGetConsultantGroupVRAcresResultDTO
    {
        /// <summary>
        /// These three members describe the server's own outcome. They are independent of the
        /// transport flag that decides whether the method returns null.
        /// </summary>
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// The Addresses list uses the same element type as the full consultant-group result. Both
        /// lists default to empty on construction.
        /// </summary>
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1> Addresses { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1>();
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Farm_Result_V1> Farms { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Farm_Result_V1>();
        public string ErrorMessage { get; set; } = "";
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class ConsultantGroupManagementGetConsultantGroupVRAcresRequest
    {
        /// <summary>
        /// ConsultantGroupManagementGetConsultantGroupVRAcres
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="companyID"></param>
        /// <param name="year1"></param>
        /// <param name="month1"></param>
        /// <param name="day1"></param>
        /// <param name="year2"></param>
        /// <param name="month2"></param>
        /// <param name="day2"></param>
        /// <returns></returns>
        public async static Task<ConsultantGroupManagementGetConsultantGroupVRAcresResultDTO> ConsultantGroupManagementGetConsultantGroupVRAcres(
                this MELLAREXServerConnection serverConnection,
                Guid companyID,
                int year1,
                int month1,
                int day1,
                int year2,
                int month2,
                int day2)
        {

            ConsultantGroupManagementGetConsultantGroupVRAcresRequestDTO data = new ConsultantGroupManagementGetConsultantGroupVRAcresRequestDTO()
            {
                CompanyID = companyID,
                Year1 = year1,
                Month1 = month1,
                Day1 = day1,
                Year2 = year2,
                Month2 = month2,
                Day2 = day2,
            };

            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context.
            var result = await serverConnection.SimpleServerRequest<ConsultantGroupManagementGetConsultantGroupVRAcresRequestDTO,
                                                                ConsultantGroupManagementGetConsultantGroupVRAcresResultDTO>(data).ConfigureAwait(false);

            // Null signals a failed request. A server-side failure arrives as a normal result with
            // Success, Errors or ErrorMessage set.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
