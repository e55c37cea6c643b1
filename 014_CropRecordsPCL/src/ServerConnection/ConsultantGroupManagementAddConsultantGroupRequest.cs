/*
 * Creates a consultant group (company) on the server, optionally with a test farm. The extension
 * method maps its nine parameters one to one into the request DTO, sends it through
 * SimpleServerRequest, and returns either null on a failed request or the server's result. The
 * result's flags describe why the server rejected the group; this code reads none of them.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class ConsultantGroupManagementAddConsultantGroupRequestDTO
    {
        public string CompanyName { get; set; } = "";
        public string CompanyDescription { get; set; } = "";
        public string CompanyWebsite { get; set; } = "";

        public string Country { get; set; } = "";
        public string Province { get; set; } = "";
        public string City { get; set; } = "";


        /// <summary>
        /// When AddTestFarm is false, TestFarmName is still sent exactly as passed; nothing here
        /// clears it.
        /// </summary>
        public bool AddTestFarm { get; set; }
        public string TestFarmName { get; set; } = "";

        public bool RxExportEnabled { get; set; } = false;


    }


    public class ConsultantGroupManagementAddConsultantGroupResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        /// <summary>
        /// This flag and the two below let the caller tell a taken name, missing input and an
        /// invalid name apart, instead of parsing ErrorMessage.
        /// </summary>
        public bool ConsultantGroupNameNotAvailable { get; set; }

        public bool MissingFields { get; set; }
        public bool InvalidConsultantGroupName { get; set; }


        public string ErrorMessage { get; set; } = "";
    }

    public static class ConsultantGroupManagementAddConsultantGroupRequest
    {
        /// <summary>
        /// rxExportEnabled is optional and defaults to false, the same as the DTO's own default, so
        /// callers that omit it send false.
        /// </summary>
        public static async Task<ConsultantGroupManagementAddConsultantGroupResultDTO> ConsultantGroupManagementAddConsultantGroup(this MELLAREXServerConnection serverConnection, string companyName, string companyDescription, string companyWebsite, string country, string province, string city, bool addTestFarm, string testFarmName, bool rxExportEnabled=false)
        {

            var requestDTO = new ConsultantGroupManagementAddConsultantGroupRequestDTO()
            {
                CompanyName = companyName,
                CompanyDescription = companyDescription,
                CompanyWebsite = companyWebsite,
                Country = country,
                Province = province,
                City = city,
                AddTestFarm = addTestFarm,
                TestFarmName = testFarmName,
                RxExportEnabled = rxExportEnabled
            };

            var requestResult = await serverConnection.SimpleServerRequest<ConsultantGroupManagementAddConsultantGroupRequestDTO, ConsultantGroupManagementAddConsultantGroupResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // Only the wrapper's Success is checked; the result DTO's own Success and Errors are
            // passed back untouched for the caller to inspect.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
