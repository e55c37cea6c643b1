/*
 * Lists outcomes of a directory move; None, value 0, is the default.
 */
namespace CropRecordsPCL.Models
{
    public enum MoveDirectoryError
    {
        None,
        SourceDirectoryNotFound,
        SourceSameAsDestination,
        DestinationPathEmpty
    }

}
