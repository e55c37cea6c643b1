/*
 * Plain data carrier for a prescription operation type, enabled by default, with an empty id and
 * name.
 */
namespace CropRecordsPCL.Models;

public class PrescriptionOperationTypeDto : IPrescriptionOperationTypeProperties
{
    public Guid PrescriptionOperationTypeId { get; set; } = Guid.Empty!;
    public string Name { get; set; } = string.Empty;
    public long SortOrder { get; set; }
    public bool Enabled { get; set; } = true;
}
