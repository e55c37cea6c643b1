/*
 * Exposes a single parameterless asynchronous entry point, RunAsync, for a queue error notifier.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public interface IQualeVexIOTQueueErrorNotifier
    {
        Task RunAsync();
    }
}
