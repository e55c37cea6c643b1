/*
 * Lists sample kinds; TopSoil is value 0 and so the default.
 */
namespace CropRecordsPCL.Models
{
    public enum SampleType
    {
        TopSoil,
        SubSoil,
        Blended
    }
}
