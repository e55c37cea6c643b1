/*
 * Declares an async query for the ground truth data of a field's operations, with a deleted flag
 * defaulting to false and a non-nullable token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;

public interface IFieldOperationGroundTruthDataAsyncRepository : IAsyncRepository<IFieldOperationGroundTruthDataProperties>
{
    public Task<IEnumerable<IFieldOperationGroundTruthDataProperties>> ForField(
        Guid fieldId,
        bool deleted = false,
        CancellationToken cancellationToken = default);
}
