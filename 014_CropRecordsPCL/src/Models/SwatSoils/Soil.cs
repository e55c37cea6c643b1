/*
 * Pairs a soil description with the percent that soil type makes up.
 */
namespace CropRecordsPCL.Models.SwatSoils;

public class Soil
{
    public SoilDescription SoilDescription { get; set; }
    public int SoilTypePercent { get; set; }
}
