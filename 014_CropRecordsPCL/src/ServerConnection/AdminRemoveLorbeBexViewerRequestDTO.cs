/*
 * The request names the LorbeBex and the company to detach, defaulting to an empty string and
 * Guid.Empty, and the result holds only status flags.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminRemoveLorbeBexViewerRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string LorbebexName { get; set; } = string.Empty;
    }

    public class AdminRemoveLorbeBexViewerResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
}
