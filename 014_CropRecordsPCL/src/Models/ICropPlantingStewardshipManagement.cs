/*
 * Declares a stewardship entry that ties a planting and a contact to a management type and a
 * qualification level. Its last change is kept as ticks.
 */
using System;

namespace CropRecordsPCL.Models;

public interface ICropPlantingStewardshipManagement
{
    public Guid CropPlantingId { get; set; }
    public StewardshipManagementType ManagementType { get; set; }
    public StewardshipQualification QualificationLevel { get; set; }
    public Guid ContactId { get; set; }
    public long DateLastChangedTicks { get; set; }
}
