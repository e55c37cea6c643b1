/*
 * Declares an object that exposes one read-only text value.
 */
namespace CropRecordsPCL.Helper
{
    public interface IAnonymousData
    {
        string Text { get; }
    }
}
