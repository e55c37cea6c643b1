namespace CropRecordsPCL.Models;

// Represents the result of a given MoveFile operation.
public class MoveSingleFileResult
{
    /// <summary>
    /// The flags say why a single move failed when Success is false.
    /// </summary>
    public bool Success;
    public bool FileAlreadyExists;
    public bool SourceFileLocked;
    public bool DestinationFileLocked;
    public bool AccessDenied;
}
