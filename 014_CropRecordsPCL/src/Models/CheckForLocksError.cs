/*
 * Outcome of a lock check. None is zero, so it is the default value.
 */
namespace CropRecordsPCL.Models
{
    public enum CheckForLocksError
    {
        None,
        DirectoryNotFound
    }
}
