/*
 * Carries a directory move's success flag, error code and per-file failures.
 */
namespace CropRecordsPCL.Models;

public class MoveDirectoryResult
{
    public bool Success;
    public MoveDirectoryError ErrorCode;
    public List<FileMoveError> FileMoveErrors = new();
}
