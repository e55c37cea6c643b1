/*
 * Pairs a mapper's display name with the mapping data of one field operation; the mapping adapter
 * creates one per live operation, with an empty name when no contact resolves.
 */
using CropRecordsPCL.Models;

namespace DalbeZo.Views.Mapping
{
    public class FieldWorkOrder_MappingAdapter_MappedByGroup
    {
        public FieldWorkOrder_MappingAdapter_MappedByGroup(string mappedBy, IFieldOperationMappingData fieldOperationMappingData)
        {
            MappedBy = mappedBy;
            FieldOperationMappingData = fieldOperationMappingData;
        }

        public string MappedBy { get; set; }

        public IFieldOperationMappingData FieldOperationMappingData { get; set; }
    }
}
