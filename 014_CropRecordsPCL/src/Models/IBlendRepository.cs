/*
 * A repository that gets or creates blends, and a lazy loader that gets a blend by ID, removes one
 * by ID, or empties.
 */
namespace CropRecordsPCL.Models
{
    public interface IBlendRepository
    {
        IBlend GetByID(System.Guid id);
        IBlend CreateNew();
    }

    public interface IBlend_LazyLoader
    {
        IBlend GetByID(System.Guid blendID);
        void RemoveByID(System.Guid blendID);
        void Empty();
    }
}
