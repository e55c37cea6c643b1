/*
 * Request payload with version and platform strings, both empty by default.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class LastAccessedRequestDTO
    {            
        public string CurrentVersion { get; set; } = "";
        public string Platform { get; set; } = "";
    }
}
