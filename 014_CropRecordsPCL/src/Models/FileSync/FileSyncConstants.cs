/*
 * Defines one fixed, non-empty Guid, parsed once when the class is first used.
 */
namespace CropRecordsPCL.Models.FileSync;

public static class FileSyncConstants
{
    public static Guid MatchAnyGuid = Guid.Parse("10000000-0000-0000-0000-000000000000");
}
