/*
 * Requests the scouting acres recorded for a consultant group across a range given by two dates.
 * The result holds the company's addresses and per-farm results. Each date is sent as three plain
 * integers for year, month and day. The extension method copies its seven arguments into the
 * request DTO and sends it through SimpleServerRequest. It yields null when that request fails,
 * and otherwise yields the deserialized result.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request to get scouting acres for a consultant group over a date range
    /// </summary>
    public class ConsultantGroupManagementGetConsultantGroupScoutingAcresRequestDTO
    {
        public ConsultantGroupManagementGetConsultantGroupScoutingAcresRequestDTO()
        {
        }
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// The six date parts are forwarded unchanged. This code checks neither that each triple is
        /// a valid calendar date nor that the first date precedes the second.
        /// </summary>
        public int Year1 { get; set; }
        public int Month1 { get; set; }
        public int Day1 { get; set; }
        public int Year2 { get; set; }
        public int Month2 { get; set; }
        public int Day2 { get; set; }
    }

    public class ConsultantGroupManagementGetConsultantGroupScoutingAcresResultDTO
    {
        /// <summary>
        /// Errors, Success and ErrorMessage are filled by the server. The extension method never
        /// reads them, so callers must inspect them on any non-null result.
        /// </summary>
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Both lists start empty, so a default-constructed result can be enumerated without null
        /// checks.
        /// </summary>
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1> Addresses { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1>();
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Farm_Result_V1> Farms { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Farm_Result_V1>();
        public string ErrorMessage { get; set; } = "";
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class ConsultantGroupManagementGetConsultantGroupScoutingAcresRequest
    {
        /// <summary>
        /// ConsultantGroupManagementGetConsultantGroupScoutingAcres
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
        public async static Task<ConsultantGroupManagementGetConsultantGroupScoutingAcresResultDTO> ConsultantGroupManagementGetConsultantGroupScoutingAcres(
                this MELLAREXServerConnection serverConnection,
                Guid companyID,
                int year1,
                int month1,
                int day1,
                int year2,
                int month2,
                int day2)
        {

            // Each argument lands in the property of the same name, so year1, month1 and day1 form
            // the first date and year2, month2 and day2 form the second.
            ConsultantGroupManagementGetConsultantGroupScoutingAcresRequestDTO data = new ConsultantGroupManagementGetConsultantGroupScoutingAcresRequestDTO()
            {
                CompanyID = companyID,
                Year1 = year1,
                Month1 = month1,
                Day1 = day1,
                Year2 = year2,
                Month2 = month2,
                Day2 = day2,
            };

            var result = await serverConnection.SimpleServerRequest<ConsultantGroupManagementGetConsultantGroupScoutingAcresRequestDTO,
                                                                ConsultantGroupManagementGetConsultantGroupScoutingAcresResultDTO>(data).ConfigureAwait(false);

            // Only the transport Success flag is tested to choose between null and the result.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
