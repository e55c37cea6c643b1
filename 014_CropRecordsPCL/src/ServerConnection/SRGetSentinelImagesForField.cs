/*
 * Requests Sentinel images for one field between a start and an end time. The result carries its
 * own success flag, an error message, WKT text fields and the images as a JSON string; the method
 * returns null only when the request itself fails.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetSentinelImagesForFieldRequest
    {
        public static async Task<GetSentinelImagesForFieldResultDTO?> GetSentinelImagesForField(this MELLAREXServerConnection serverConnection, Guid fieldID, DateTime start, DateTime end)
        {
            // CompanyID is not set here, so it goes out as Guid.Empty; Message is filled with a
            // fixed text.
            var result = await serverConnection
                .SimpleServerRequest<GetSentinelImagesForFieldRequestDTO, GetSentinelImagesForFieldResultDTO>(
                new GetSentinelImagesForFieldRequestDTO { FieldID = fieldID, Message = "HelloThere", Start = start, End = end }
                ).ConfigureAwait(false);

            return result.Success ? result.Result : null;
        }
    }

    public class GetSentinelImagesForFieldRequestDTO
    {        
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;

        public string Message { get; set; } = "";

        /// <summary>
        /// DateTime.Now is read when the DTO is constructed; the extension method replaces both
        /// defaults with start and end.
        /// </summary>
        public DateTime Start { get; set; } = DateTime.Now;
        public DateTime End { get; set; } = DateTime.Now;
    }

    public class GetSentinelImagesForFieldResultDTO
    {        
        public bool Success { get; set; } = false;

        public string FieldID { get; set; } = "";

        public string ErrorMessage { get; set; } = "";

        public string WKTRectangle { get; set; } = "";

        public string WKTSQL { get; set; } = "";

        public string ImagesInJSONFormat { get; set; } = "";

        public string Message { get; set; }  = "";
    }

}
