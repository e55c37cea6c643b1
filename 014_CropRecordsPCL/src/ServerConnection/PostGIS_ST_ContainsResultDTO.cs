/*
 * Response payload: status flags, an error message and the AContainsB boolean answer.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class PostGIS_ST_ContainsResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool AContainsB { get; set; }
        public bool Success { get; set; }
    }
}
