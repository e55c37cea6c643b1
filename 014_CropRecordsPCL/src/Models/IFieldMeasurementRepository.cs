/*
 * Fetches a field measurement by Guid, or creates a new instance.
 */
using CropRecordsPCL.Helper;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldMeasurementRepository
    {
        IFieldMeasurement GetByID(Guid id);
        IFieldMeasurement CreateNew();
    }
}
