/*
 * Asks the server for a consultant group's invoicing data between two dates. The result holds the
 * company name, per-field results and three pricing figures: scouting acres, new VR acres and
 * annual VR acres. Each date travels as three separate integers for year, month and day. The
 * extension method copies its seven arguments into the request DTO and sends it through
 * SimpleServerRequest. It returns null when the request fails, and otherwise returns the
 * deserialized result.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request to get invoiceable acres for a consultant group over a date range
    /// </summary>
    public class ConsultantGroupManagementGetConsultantGroupInvoicingAcresRequestDTO
    {
        public ConsultantGroupManagementGetConsultantGroupInvoicingAcresRequestDTO()
        {
        }
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// These integers are copied exactly as given. No code here checks that they form a real
        /// date, so values such as 2023, 13, 40 would be sent unchanged.
        /// </summary>
        public int Year1 { get; set; }
        public int Month1 { get; set; }
        public int Day1 { get; set; }
        public int Year2 { get; set; }
        public int Month2 { get; set; }
        public int Day2 { get; set; }
    }

    public class ConsultantGroupManagementGetConsultantGroupInvoicingAcresResultDTO
    {
        /// <summary>
        /// Errors, Success and ErrorMessage belong to the server's payload. They are separate from
        /// the transport flag that the extension method tests, so a non-null result can still
        /// report failure here.
        /// </summary>
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public string CompanyName { get; set; } = "";
        public List<ServerSync_ConsultantGroupManagement_GetConsultantGroupInvoicingAcres_Field_Result_V1> Fields { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroupInvoicingAcres_Field_Result_V1>();
        public string ErrorMessage { get; set; } = "";
        public Double ScoutingAcresPricing { get; set; } = 0;
        public Double NewVRAcresPricing { get; set; } = 0;
        public Double AnnualVRAcresPricing { get; set; } = 0;
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class ConsultantGroupManagementGetConsultantGroupInvoicingAcresRequest
    {
        /// <summary>
        /// ConsultantGroupManagementGetConsultantGroupInvoicingAcres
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
        public async static Task<ConsultantGroupManagementGetConsultantGroupInvoicingAcresResultDTO> ConsultantGroupManagementGetConsultantGroupInvoicingAcres(
                this MELLAREXServerConnection serverConnection,
                Guid companyID,
                int year1,
                int month1,
                int day1,
                int year2,
                int month2,
                int day2)
        {

            // Argument order matters: year, month, day for the first date, then the same three for
            // the second date. Swapping two ints compiles silently.
            ConsultantGroupManagementGetConsultantGroupInvoicingAcresRequestDTO data = new ConsultantGroupManagementGetConsultantGroupInvoicingAcresRequestDTO()
            {
                CompanyID = companyID,
                Year1 = year1,
                Month1 = month1,
                Day1 = day1,
                Year2 = year2,
                Month2 = month2,
                Day2 = day2,
            };

            var result = await serverConnection.SimpleServerRequest<ConsultantGroupManagementGetConsultantGroupInvoicingAcresRequestDTO,
                                                                ConsultantGroupManagementGetConsultantGroupInvoicingAcresResultDTO>(data).ConfigureAwait(false);

            // A null return means the request itself failed. A failure reported inside the payload
            // comes back as a normal result object.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
