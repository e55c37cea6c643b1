/*
 * Carries one token string, set to empty rather than null by default.
 */
namespace CropRecordsPCL.AzureMaps
{
    public class AzureMapsTokenDto
    {
        public string SasToken { get; set; } = string.Empty;
    }
}
