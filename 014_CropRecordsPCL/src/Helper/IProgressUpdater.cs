/*
 * Declares a progress callback that carries no amount and no message.
 */
namespace CropRecordsPCL.Helper
{
    public interface IProgressUpdater
    {

        void ReportProgress();

    }
}
