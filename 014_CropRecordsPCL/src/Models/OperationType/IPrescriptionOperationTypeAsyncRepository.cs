/*
 * Extends the generic async repository for prescription operation type properties with an
 * AllEnabled query whose cancellation token is optional and nullable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.OperationType;

public interface IPrescriptionOperationTypeAsyncRepository : IAsyncRepository<IPrescriptionOperationTypeProperties>
{
    Task<IEnumerable<IPrescriptionOperationTypeProperties>> AllEnabled(CancellationToken? cancellationToken = null);
}
