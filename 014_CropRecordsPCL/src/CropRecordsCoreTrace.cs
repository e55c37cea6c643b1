/*
 * Holds two static tracing switches, both off by default, each paired with a method that takes a
 * message and reads its switch.
 */
namespace CropRecordsPCL
{
    public static class CropRecordsCoreTrace
    {
        public static bool UrhoTracingEnabled { get; set; } = false;
        public static void UrhoTrace(string msg)
        {
            bool trace = UrhoTracingEnabled;
        }
        public static bool FileSyncTracingEnabled { get; set; } = false;
        public static void FileSyncTrace(string msg)
        {
            bool trace = FileSyncTracingEnabled;
        }
    }
}
