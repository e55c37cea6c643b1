/*
 * Declares async work order queries by field, farm or company, and the company query also filters
 * by season. Each query takes an optional cancellation token, and deleted defaults to false.
 */
using System.Threading;

namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderAsyncRepository: IAsyncRepository<IFieldWorkOrderProperties>
   {
      Task<IEnumerable<IFieldWorkOrderProperties>> ForField(Guid id, CancellationToken? cancellationToken = null,
         bool deleted = false);
      Task<IEnumerable<IFieldWorkOrderProperties>> ForFarm(Guid id, CancellationToken? cancellationToken = null,
         bool deleted = false);
      Task<IEnumerable<IFieldWorkOrderProperties>> ForCompany(Guid id, string season, CancellationToken? cancellationToken = null,
         bool deleted = false);
   }
}
