/*
 * Adds a lookup of seed rate records by field operation ID to the generic async repository;
 * deleted defaults to false and the token to default.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Seed.FieldOperationSeedRate;

public interface IFieldOperationSeedRateAsyncRepository : IAsyncRepository<IFieldOperationSeedRateProperties>
{
    Task<IEnumerable<IFieldOperationSeedRateProperties>> ForFieldOperation(Guid fieldOperationID, bool deleted = false, CancellationToken cancellationToken = default);
}
