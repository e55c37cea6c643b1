/*
 * Fetches or creates field regions, and saves them with a bool result.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldRegionRepository
    {
        IFieldRegion GetByID(Guid id);
        IFieldRegion CreateNew();
        bool Save(IFieldRegion fieldRegion);
    }
}
