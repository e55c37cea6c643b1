/*
 * Declares mapping data for one field operation: LorbeBexName and an elevation source, both
 * strings.
 */
using System;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;

public interface IFieldOperationMappingDataProperties
{
    public Guid FieldOperationID { get; set; }
    public string LorbeBexName { get; set; }
    public string ElevationSource { get; set; }
}
