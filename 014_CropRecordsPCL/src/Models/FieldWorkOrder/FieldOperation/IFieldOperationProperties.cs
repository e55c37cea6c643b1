/*
 * Declares a field operation: acres worked, start and end DateTime stamps, notes and a subtype
 * string, and Guids tying it to a crop planting, farm contact, field, field region and field work
 * order.
 */
using System;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

public interface IFieldOperationProperties
{
    public double Acres { get; set; }
    public Guid CropPlantingID { get; set; }
    public DateTime EndTimeStamp { get; set; }
    public Guid FarmContactID { get; set; }
    public Guid FieldID { get; set; }
    public Guid FieldOperationID { get; set; }
    public string FieldOperationSubType { get; set; }
    public Guid FieldRegionID { get; set; }
    public Guid FieldWorkOrderID { get; set; }
    public string Notes { get; set; }
    public DateTime StartTimeStamp { get; set; }
}
