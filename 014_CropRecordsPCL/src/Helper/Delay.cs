/*
 * Blocks the calling thread for a number of seconds. ThreadedDelay sleeps for 1000 times the given
 * seconds. TaskDelay runs Task.Delay inside Task.Run with a cancellation token, cancels that
 * token, and then waits on the task.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;



namespace CropRecordsPCL.Helper
{
    //https://stackoverflow.com/questions/31647606/delay-a-method-in-net-client-profil-xamarin-cross-paltform
    static public class Delay
    {
        static public void ThreadedDelay(int NumSecondsToDelay)
        {
            Thread.Sleep(1000 * NumSecondsToDelay);
        }
        static public void TaskDelay(int NumSecondsToDelay)
        {
            // Define the cancellation token.
            CancellationTokenSource source = new CancellationTokenSource();

            Task<Boolean> task = Task.Run(async () =>
            {
                await Task.Delay(1000 * NumSecondsToDelay, source.Token);
                return true;
            });
            source.Cancel();


            // Catch cancellation exceptions directly from the body of the method.
            try
            {
                // Wait wraps a cancelled or faulted task's exception in an AggregateException. The
                // catch below writes each inner exception's type and message to the console.
                task.Wait();

            }
            catch (AggregateException e)
            {
                foreach (Exception ex in e.InnerExceptions)
                {
                    Console.WriteLine("{0}: {1}", ex.GetType().Name, ex.Message);
                }
            }

            // When the task did not run to completion, its status, such as Canceled or Faulted, is
            // logged through TimeStamped together with the method's full name.
            if (task.Status == TaskStatus.RanToCompletion)
            {
                Console.WriteLine(", Result: " + task.Result);
            }
            else
            {
                TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Didn't wait the correct amount of time of " + NumSecondsToDelay + " seconds. Status is " + task.Status.ToString());
            }

            // Dispose the cancellation token.
            source.Dispose();

        }
    }
}
