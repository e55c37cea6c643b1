/*
 * Holds one soil entry: its soil and component ids, its percent as a short, and the Order3,
 * GGroup3 and SGroup3 strings.
 */
namespace CropRecordsPCL.Models.SwatSoils;

public class SoilInfo
{
    public string? SoilID { get; set; }
    public string? CmpID { get; set; }
    public short Percent { get; set; }
    public string? Order3 { get; set; }
    public string? GGroup3 { get; set; }
    public string? SGroup3 { get; set; }
}
