/*
 * Lists stewardship levels; the default, value 0, is NotQualified, while None is 4.
 */
namespace CropRecordsPCL.Models
{
    public enum StewardshipQualification
    {
        NotQualified,
        Basic,
        Intermediate,
        Advanced,
        None
    }
}
