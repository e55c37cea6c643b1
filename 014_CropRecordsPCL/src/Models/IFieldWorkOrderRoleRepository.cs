/*
 * Declares listing the roles on one work order and creating a new role.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderRoleRepository
   {
      List<IFieldWorkOrderRole> GetFieldWorkOrderRolesForFieldWorkOrder(Guid fieldWorkOrderId);
      IFieldWorkOrderRole CreateNew();
   }
}
