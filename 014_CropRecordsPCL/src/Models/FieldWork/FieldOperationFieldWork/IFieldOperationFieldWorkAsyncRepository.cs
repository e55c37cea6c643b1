/*
 * Declares an async query for the field work records of one field operation, with a deleted flag
 * defaulting to false and a non-nullable token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.FieldWork.FieldOperationFieldWork;

public interface IFieldOperationFieldWorkAsyncRepository : IAsyncRepository<IFieldOperationFieldWorkProperties>
{
    public Task<IEnumerable<IFieldOperationFieldWorkProperties>> ForFieldOperation(
        Guid fieldOperationID,
        bool deleted = false,
        CancellationToken cancellationToken = default);
}
