/*
 * Declares fetching a work order by id and creating a new one.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderRepository
   {
      IFieldWorkOrder GetByID(Guid id);
      IFieldWorkOrder CreateNew();
   }
}
