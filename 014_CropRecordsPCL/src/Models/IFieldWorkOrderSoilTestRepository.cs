/*
 * Declares fetching a soil test line by id and creating a new one.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderSoilTestRepository
   {
      IFieldWorkOrderSoilTest GetByID(Guid id);
      IFieldWorkOrderSoilTest CreateNew();
   }
}
