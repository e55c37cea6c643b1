/*
 * Request DTO whose ids are all nullable and whose CropGroup defaults to an empty string.
 */
namespace CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetBenchmarkYieldSet;

public class BenchmarkYieldSetRequestDto
{
    public Guid? CropId { get; set; }

    public Guid? CropVarietyId { get; set; }

    public Guid? FarmId { get; set; }

    public Guid? FieldId { get; set; }

    public string CropGroup { get; set; } = string.Empty;
}
