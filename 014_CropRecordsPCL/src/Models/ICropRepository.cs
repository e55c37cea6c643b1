/*
 * Gets a crop by its Guid. This is the only operation declared.
 */
namespace CropRecordsPCL.Models
{
    public interface ICropRepository
    {
        ICrop GetByID(System.Guid cropID);
    }
}
