/*
 * Adds a consultant to a company through one server round trip. The extension method copies its
 * arguments into the request DTO, sends it with SimpleServerRequest on the given connection, and
 * returns the server's result DTO. A null return means the request wrapper reported failure. A
 * non-null result can still have Errors set with an ErrorMessage, which this method does not
 * check.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class ConsultantGroupManagementAddConsultant2RequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// Strings default to empty, so a DTO built without them sends "" rather than null; the
        /// extension method overwrites each one with whatever the caller passed, null included.
        /// </summary>
        public string Email { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string TimeZone { get; set; } = "";
        



    }


    public class ConsultantGroupManagementAddConsultant2ResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        public string ErrorMessage { get; set; } = "";
    }

    public static class ConsultantGroupManagementAddConsultant2Request
    {
        public static async Task<ConsultantGroupManagementAddConsultant2ResultDTO> ConsultantGroupManagementAddConsultant2(this MELLAREXServerConnection serverConnection, Guid companyID, string email, string firstName, string lastName, string timezone)
        {

            var requestDTO = new ConsultantGroupManagementAddConsultant2RequestDTO()
            {
                CompanyID = companyID,
                Email = email,
                FirstName = firstName,
                LastName = lastName,
                TimeZone = timezone
                
            };

            // No caller token is accepted, so the request cannot be cancelled from here.
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            var requestResult = await serverConnection.SimpleServerRequest<ConsultantGroupManagementAddConsultant2RequestDTO, ConsultantGroupManagementAddConsultant2ResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
