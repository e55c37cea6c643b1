/*
 * A request with no fields; the result has an Errors flag and a list of LorbeBex strings, but
 * unlike its siblings it has no Success flag.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class GetLorbeBexesForCompanyRequestDTO
    {
        public GetLorbeBexesForCompanyRequestDTO()
        {
        }
    }

    public class GetLorbeBexesForCompanyResultDTO
    {
        public bool Errors { get; set; }
        public List<string> LorbeBexes { get; set; } = new List<string>();
    }
}
