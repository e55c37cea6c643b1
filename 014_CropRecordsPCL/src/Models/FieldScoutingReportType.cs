/*
 * Two scouting report layouts, with a map or without one. OriginalWithMap is the default.
 */
namespace CropRecordsPCL.Models
{
    public enum FieldScoutingReportType
    {
        OriginalWithMap,
        WithoutMap
    }
}
