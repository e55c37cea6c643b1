/*
 * Asks the server to rerun one stored sample import, identified by company id and import id. The
 * server answers with the import record's refreshed state: JSON blobs of results and failed items,
 * counts, and status flags. The extension method returns that record as received, or null when the
 * request wrapper reports failure.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class RetryAandLImportRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid CompanyAandLSamplesImportID { get; set; } = Guid.Empty;


    }


    public class RetryAandLImportResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }



        /// <summary>
        /// Echoes the import id, so the caller can match the answer to the import it retried.
        /// </summary>
        public Guid CompanyAandLSamplesImportID { get; set; } = Guid.Empty;

        /// <summary>
        /// The results and failed items arrive as JSON strings and are not parsed here; both
        /// default to empty.
        /// </summary>
        public string ResultsJson { get; set; } = "";

        public string FailedItemsJson { get; set; } = "";


        /// <summary>
        /// The dates are kept as raw long values; converting them is up to the caller.
        /// </summary>
        public long ImportDateTicks { get; set; }
        public long ReportDateTicks { get; set; }
        /// <summary>
        /// No initializer, so ReportNo is null unless the server supplies it.
        /// </summary>
        public string ReportNo { get; set; }
        public bool Processed { get; set; }
        public bool ActionRequired { get; set; }
        public int NumberImported { get; set; }
        public int NumberFailed { get; set; }

    }

    public static class RetryAandLImportRequest
    {
        public static async Task<RetryAandLImportResultDTO> RetryAandLImport(this MELLAREXServerConnection serverConnection, Guid companyID, Guid companyAandLSamplesImportID)
        {

            var requestDTO = new RetryAandLImportRequestDTO()
            {
                CompanyID = companyID,
                CompanyAandLSamplesImportID = companyAandLSamplesImportID
            };

            var requestResult = await serverConnection.SimpleServerRequest<RetryAandLImportRequestDTO, RetryAandLImportResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // A failed request gives null, not a result with Errors set.
            if (requestResult.Success == false) { return null; }

            return requestResult.Result;
        }
    }
}
