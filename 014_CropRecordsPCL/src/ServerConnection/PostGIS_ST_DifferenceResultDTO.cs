/*
 * Response payload: status flags, an error message and a resulting Wkt that is empty by default.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class PostGIS_ST_DifferenceResultDTO
    {
        public bool Errors { get; set; }
        public string Wkt { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
    }
}
