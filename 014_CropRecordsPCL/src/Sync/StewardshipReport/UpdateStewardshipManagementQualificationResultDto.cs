/*
 * Result with only a success flag.
 */
namespace CropRecordsPCL.Sync.StewardshipReport;

public class UpdateStewardshipManagementQualificationResultDto
{
    public bool Success { get; set; }

}
