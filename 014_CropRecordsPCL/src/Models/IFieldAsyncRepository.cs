/*
 * Async field repository over IFieldProperties that adds farm-scoped listings and yes-or-no
 * checks. Every method here takes a nullable CancellationToken, so callers may pass null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models;

public interface IFieldAsyncRepository : IAsyncRepository<IFieldProperties>
{
    Task<IEnumerable<IFieldProperties>> ForFarmAsync(Guid farmId, CancellationToken? cancellationToken);
    Task<IEnumerable<IFieldProperties>> ActiveForFarmAsync(Guid farmId, CancellationToken? cancellationToken);
    Task<bool> BelongsToFarmAsync(Guid fieldId, Guid farmId, CancellationToken? cancellationToken);
    /// <summary>
    /// Unlike the other SwatMaps check, this one is scoped to a company as well as a field.
    /// </summary>
    Task<bool> HasCompletedSwatMapsJobAsync(Guid fieldId, Guid companyId, CancellationToken? cancellationToken);
    Task<bool> HasMadeSwatMapsOperationAsync(Guid fieldId, CancellationToken? cancellationToken);
}
