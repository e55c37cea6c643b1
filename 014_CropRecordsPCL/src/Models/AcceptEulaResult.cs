/*
 * Result of a EULA acceptance: a success flag plus error texts, empty by default.
 */
namespace CropRecordsPCL.Models
{
    public class AcceptEulaResult
    {
        public bool Success { get; set; }
        public List<string> Errors { get; set; } = new();
    }
}
