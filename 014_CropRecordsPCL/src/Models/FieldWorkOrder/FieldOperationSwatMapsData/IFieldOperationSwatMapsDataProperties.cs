/*
 * Declares acreage figures for one field operation: previous, new, billable and demo acres, each a
 * double.
 */
using System;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationSwatMapsData;

public interface IFieldOperationSwatMapsDataProperties
{
    public Guid FieldOperationID { get; set; }
    public double PreviousAcres { get; set; }
    public double NewAcres { get; set; }
    public double BillableAcres { get; set; }
    public double DemoAcres { get; set; }
}
