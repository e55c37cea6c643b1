/*
 * Lets a task run without the caller awaiting it. Any exception is written to the console and then
 * passed to the optional handler.
 */
using System;

using System.Threading.Tasks;


namespace CropRecordsWPF;

public static class TaskUtilities
{
    public static async void FireAndForgetSafeAsync(this Task task, IErrorHandler? handler = null)
    {
        try
        {
            await task;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Exception: {ex}");
            handler?.HandleError(ex);
        }
    }
}
