/*
 * True only when the RUNSERVERLOCALLY environment variable is exactly "1"; unset or any other
 * value gives false.
 */
namespace CropRecordsCore
{
    public class LocalDebugController
    {
        public static bool DebuggingLocally()
        {
            string? RunServerLocally = Environment.GetEnvironmentVariable("RUNSERVERLOCALLY");
            return RunServerLocally == "1";
        }
    }
}
