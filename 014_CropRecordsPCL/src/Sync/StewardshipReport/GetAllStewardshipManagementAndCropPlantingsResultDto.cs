/*
 * Result of the stewardship report; its list has no initializer, so it is null when the JSON omits
 * it.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Sync.StewardshipReport;

public class GetAllStewardshipManagementAndCropPlantingsResultDto
{
    public bool Success { get; set; }
    public List<CombinedCropPlantingStewardshipQualificationsDto> CropPlantingsAndQualifications { get; set; }
}
