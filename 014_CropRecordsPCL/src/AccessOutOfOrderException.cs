/*
 * Exception type offering the usual three constructors, passing message and inner exception on to
 * Exception.
 */
namespace CropRecordsPCL;

public class AccessOutOfOrderException : Exception
{
    public AccessOutOfOrderException()
    {
    }

    public AccessOutOfOrderException(string message)
        : base(message)
    {
    }

    public AccessOutOfOrderException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
