/*
 * Request that names the farm for the stewardship report.
 */
namespace CropRecordsPCL.Sync.StewardshipReport;

public class GetAllStewardshipManagementAndCropPlantingsRequestDto
{
    public Guid FarmId { get; set; }
}
