/*
 * Transferer run states; the default value is Finished, not Running.
 */
namespace CropRecordsPCL.FileSync
{
    public enum FileSyncFileTransfererState
    {
        Finished,
        Running,
        Finishing
    }
}
