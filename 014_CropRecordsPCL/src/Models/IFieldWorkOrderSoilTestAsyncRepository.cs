/*
 * Declares one batch query that takes many work order ids and returns lists of soil test DTOs
 * grouped under Guid keys.
 */
using System.Threading;

namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderSoilTestAsyncRepository : IAsyncRepository<IFieldWorkOrderSoilTestProperties>
   {
      Task<Dictionary<Guid, List<FieldWorkOrderSoilTestDto>>> ForFieldWorkOrders(List<Guid> fieldworkorderids,CancellationToken? cancellationToken = null,
         bool deleted = false);
   }
}
