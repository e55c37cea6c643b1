/*
 * Carries a soil test query's date range, optional farm ids, import type and query limit.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.SoilTest;

public class SoilTestRequestDto
{
    public DateRange Range { get; set; } = new();
    public Guid[]? Farms { get; set; }
    public string ImportType { get; set; } = string.Empty;
    public int QueryLimit { get; set; }
}
