/*
 * Fetches ground truth data by Guid, or creates a new instance to fill.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationGroundTruthDataRepository
    {
        IFieldOperationGroundTruthData GetByID(Guid id);
        IFieldOperationGroundTruthData CreateNew();
    }
}
