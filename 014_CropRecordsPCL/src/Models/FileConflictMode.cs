/*
 * Policy for when a target file already exists: keep it, overwrite it only if newer, or always
 * overwrite. DontOverwrite is the default.
 */
namespace CropRecordsPCL.Models
{
    public enum FileConflictMode
    {
        DontOverwrite,
        OverwriteIfNewer,
        Overwrite
    }
}
