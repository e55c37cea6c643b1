/*
 * Response payload: status flags, an error message, a message string and a FieldID that defaults
 * to Guid.Empty.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class UploadWeatherStationConfigurationDetailsResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }
        public Guid FieldID { get; set; } = Guid.Empty;
        public string ErrorMessage { get; set; } = "";
        public string Message { get; set; } = ""; 
    }
}
