/*
 * Fetches a field operation by Guid, or creates a new instance.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationRepository
    {
        IFieldOperation GetByID(Guid id);
        IFieldOperation CreateNew();
    }
}
