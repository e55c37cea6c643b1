/*
 * Sends CSV soil test content, with an optional lab hint and region, to the server to get back a
 * soil test format description. The DTOs come first, then an extension method that builds the
 * request, forwards a cancellation token with it, and returns the result DTO or null when the
 * request fails.
 */
using CropRecordsPCL.ServerConnection;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    // DTOs
    public class CreateSoilTestFormatRequestDTO
    {
        public string CsvContent { get; set; } = "";
        public string? LabHint { get; set; }
        public string? Region { get; set; }
    }

    public class CreateSoilTestFormatResultDTO
    {
        public string? FormatJson { get; set; }
        public string? LabIdentified { get; set; }
        public string? Confidence { get; set; }
        public List<string> Notes { get; set; } = new(); // non-blocking warnings
        public List<string> Warnings { get; set; } = new(); // blocking warnings
        /// <summary>
        /// The extension method does not inspect this, so a successful request can still return a
        /// result whose ErrorMessage is set.
        /// </summary>
        public string? ErrorMessage { get; set; }
    }

    // Extension
    public static class CreateSoilTestFormatRequest
    {
        /// <summary>
        /// labHint must be passed but may be null, while region can be omitted and defaults to
        /// null.
        /// </summary>
        public static async Task<CreateSoilTestFormatResultDTO?> CreateSoilTestFormatAsync(
            this MELLAREXServerConnection serverConnection,
            string csvContent,
            string? labHint,
            string? region = null,
            CancellationToken cancellationToken = default)
        {
            var result = await serverConnection
                .SimpleServerRequest<CreateSoilTestFormatRequestDTO, CreateSoilTestFormatResultDTO>(
                    new CreateSoilTestFormatRequestDTO
                    {
                        CsvContent = csvContent,
                        LabHint = labHint,
                        Region = region
                    },
                    cancellationToken
                ).ConfigureAwait(false);

            return result.Success ? result.Result : null;
        }
    }
}
