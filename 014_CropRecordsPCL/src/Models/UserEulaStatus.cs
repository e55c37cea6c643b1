/*
 * Local per-user record of whether a EULA version still awaits acceptance.
 */
namespace CropRecordsPCL.Models;

public class UserEulaStatus
{
    public Guid UserId { get; set; }
    public bool IsEulaPending { get; set; }
    public string PendingEulaVersion { get; set; }
}
