/*
 * SwatMaps data for a field operation, loaded by the operation's ID. Unlike the mapping data, Save
 * and Delete here return bool.
 */
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationSwatMapsData;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationSwatMapsData : IFieldOperationSwatMapsDataProperties
    {
        bool Save();
        bool Load(System.Guid fieldOperationIdToLoad);

        bool Delete();
    }
}
