/*
 * Adds a lookup of product records by field operation ID; deleted defaults to false and the token
 * to default.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Spraying.FieldOperationProduct;

public interface IFieldOperationProductAsyncRepository : IAsyncRepository<IFieldOperationProductProperties>
{
    Task<IEnumerable<IFieldOperationProductProperties>> ForFieldOperation(Guid fieldOperationID, bool deleted = false, CancellationToken cancellationToken = default);
}
