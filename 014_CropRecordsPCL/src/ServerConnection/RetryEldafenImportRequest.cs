/*
 * Asks the server to retry one stored sample export and returns that export's updated record:
 * status text and message, download and processing flags, counts, and JSON blobs of results and
 * failures. The extension method passes the company and export ids through SimpleServerRequest. It
 * returns the result, or null when the request wrapper reports failure.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class RetryEldafenImportRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// The method's companyEldafenSamplesExportID argument lands here and is echoed back in the
        /// result's field of the same name.
        /// </summary>
        public Guid CompanyEldafenSamplesExportID { get; set; } = Guid.Empty;
    }

    public class RetryEldafenImportResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        public Guid CompanyEldafenSamplesExportID { get; set; } = Guid.Empty;
        /// <summary>
        /// ExportID is a string and is distinct from the Guid CompanyEldafenSamplesExportID.
        /// </summary>
        public string ExportID { get; set; } = "";
        /// <summary>
        /// Plain values filled in by the server; a fresh instance has zero counts and false flags.
        /// </summary>
        public int SamplingYear { get; set; }
        public long ExportDateTicks { get; set; }
        public string EldafenExportStatus { get; set; } = "";
        public string EldafenExportStatusMessage { get; set; } = "";
        public bool Downloaded { get; set; }
        public bool Processed { get; set; }
        public bool ActionRequired { get; set; }
        public int NumberImported { get; set; }
        public int NumberFailed { get; set; }

        /// <summary>
        /// Both JSON payloads stay as unparsed strings and default to empty rather than null.
        /// </summary>
        public string ResultsJson { get; set; } = "";
        public string FailedItemsJson { get; set; } = "";
    }

    public static class RetryEldafenImportRequest
    {
        public static async Task<RetryEldafenImportResultDTO> RetryEldafenImport(this MELLAREXServerConnection serverConnection, Guid companyID, Guid companyEldafenSamplesExportID)
        {
            var requestDTO = new RetryEldafenImportRequestDTO
            {
                CompanyID = companyID,
                CompanyEldafenSamplesExportID = companyEldafenSamplesExportID
            };

            var requestResult = await serverConnection.SimpleServerRequest<RetryEldafenImportRequestDTO, RetryEldafenImportResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // A failed request gives null; the result's own Success and Errors are left for the
            // caller to read.
            if (requestResult.Success == false) { return null; }

            return requestResult.Result;
        }
    }
}
