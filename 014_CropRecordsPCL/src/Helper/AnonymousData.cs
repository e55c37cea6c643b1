/*
 * Supplies the fixed text "Anonymous" through IAnonymousData's Text property.
 */
namespace CropRecordsPCL.Helper
{
    public class AnonymousData : IAnonymousData
    {
        public string Text { get; } = "Anonymous";
    }
}
