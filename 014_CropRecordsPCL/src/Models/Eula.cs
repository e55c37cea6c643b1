/*
 * Data for one EULA version: its text, description, active flag and last change time as UTC ticks.
 */
namespace CropRecordsPCL.Models
{
    public class Eula : IEula
    {
        public string EulaVersion { get; set; }
        public string EulaText { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
        public long LastModifiedUtcTicks { get; set; }
    }
}
