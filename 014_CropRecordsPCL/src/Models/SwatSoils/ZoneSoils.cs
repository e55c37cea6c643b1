/*
 * Lists the potential soils for one numbered zone; the list starts empty.
 */
namespace CropRecordsPCL.Models.SwatSoils;

public class ZoneSoils
{
    public int Zone { get; set; }
    public List<Soil> PotentialSoils { get; set; } = new();
}
