/*
 * Pairs a user's locally saved EULA status with the current EULA.
 */
namespace CropRecordsPCL.Models
{
    public class EulaStatus
    {
        public UserEulaStatus UserEulaStatus { get; set; }
        public Eula CurrentEula { get; set; }
    }
}
