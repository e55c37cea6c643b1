/*
 * Carries two flags: whether the call succeeded and whether the token is valid.
 */
namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsIsTokenValidResult
    {
        public bool IsValid { get; set; }
        public bool Success { get; set; }
    }
}
