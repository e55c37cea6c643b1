/*
 * Creates a DisposableTempFilesFolder to hold temporary files.
 */
namespace CropRecordsPCL.Helper.TempFiles
{
    public interface ITempFilesFolderService
    {
        DisposableTempFilesFolder CreateTempFilesFolder();
    }
}
