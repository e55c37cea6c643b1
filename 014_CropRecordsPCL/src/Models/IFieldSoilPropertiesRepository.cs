/*
 * Fetches a field's soil properties by Guid, or creates a new instance.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldSoilPropertiesRepository
    {
        IFieldSoilProperties GetByID(Guid id);
        IFieldSoilProperties CreateNew();
    }
}
