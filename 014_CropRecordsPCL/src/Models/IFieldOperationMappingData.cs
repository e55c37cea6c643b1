/*
 * Mapping data for a field operation, loaded by the operation's ID. Save returns nothing, and
 * there is no delete.
 */
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationMappingData : IFieldOperationMappingDataProperties
    {
        void Save();
        bool Load(Guid fieldOperationIdToLoad);
    }
}
