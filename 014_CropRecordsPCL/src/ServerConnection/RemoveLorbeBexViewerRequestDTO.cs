/*
 * The request names the LorbeBex and the company, defaulting to an empty string and Guid.Empty,
 * and the result carries only Errors and Success.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class RemoveLorbeBexViewerRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string LorbebexName { get; set; } = string.Empty;
    }

    public class RemoveLorbeBexViewerResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
}
