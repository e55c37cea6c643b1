/*
 * Logging sink with one string method per level, including two trace levels, Trace and Trace2.
 */
namespace CropRecordsPCL.Logging
{
    public interface ICRLogger
    {
        void Debug(string message);
        void Error(string message);
        void Trace(string message);
        void Info(string message);
        void Trace2(string message);
    }
}
