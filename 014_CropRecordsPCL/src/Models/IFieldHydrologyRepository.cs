/*
 * Fetches a field hydrology record by Guid, or creates a new instance for the caller to fill and
 * save.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldHydrologyRepository
    {
        IFieldHydrology GetByID(Guid id);
        IFieldHydrology CreateNew();
    }
}
