/*
 * Result of the admin connected call: status flags plus a list of LorbeBex strings that starts
 * empty.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetLorbeBexesConnectedResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public List<string> LorbeBexes { get; set; } = new List<string>();
    }
}
