/*
 * Lists stewardship management types; the default, value 0, is Nitrogen, not None.
 */
namespace CropRecordsPCL.Models
{
    public enum StewardshipManagementType
    {
        Nitrogen,
        Phosphate,
        None
    }
}
