/*
 * A request with no fields, and a result with status flags and a list of LorbeBex strings that
 * starts empty.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class GetLorbeBexesConnectedRequestDTO
    {
        public GetLorbeBexesConnectedRequestDTO()
        {
        }
    }

    public class GetLorbeBexesConnectedResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public List<string> LorbeBexes { get; set; } = new List<string>();
    }
}
