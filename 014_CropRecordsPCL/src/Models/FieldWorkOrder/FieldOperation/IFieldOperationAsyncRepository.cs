/*
 * Declares async field operation queries by field or by field work order, plus CombinedForField,
 * which narrows by a DateRange and returns one CombinedFieldOperationDto. Each takes a deleted
 * flag defaulting to false and a non-nullable token, unlike repositories here whose tokens are
 * nullable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

public interface IFieldOperationAsyncRepository : IAsyncRepository<IFieldOperationProperties>
{
    public Task<IEnumerable<IFieldOperationProperties>> ForField(
        Guid fieldId, 
        bool deleted = false,
        CancellationToken cancellationToken = default);
    public Task<CombinedFieldOperationDto> CombinedForField(
        Guid fieldId, 
        DateRange range,
        bool deleted = false, 
        CancellationToken cancellationToken = default);
    public Task<IEnumerable<IFieldOperationProperties>> ForFieldWorkOrder(
        Guid fieldWorkOrderId, 
        bool deleted = false,
        CancellationToken cancellationToken = default);
}
