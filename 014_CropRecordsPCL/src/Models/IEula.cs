/*
 * One licence agreement version: text, description, active flag and a last-modified tick count.
 */
namespace CropRecordsPCL.Models;

public interface IEula
{
    string EulaVersion { get; set; }
    string EulaText { get; set; }
    bool IsActive { get; set; }
    string Description { get; set; }
    long LastModifiedUtcTicks { get; set; }
}
