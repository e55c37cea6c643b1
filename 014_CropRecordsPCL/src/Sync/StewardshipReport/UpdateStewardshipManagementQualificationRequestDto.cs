/*
 * Request that sets one stewardship qualification for one management type on one crop planting.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Sync.StewardshipReport;

public class UpdateStewardshipManagementQualificationRequestDto
{
    public Guid CropPlantingId { get; set; }
    public StewardshipManagementType ManagementType { get; set; }
    public StewardshipQualification Qualification { get; set; }
}
