/*
 * Declares a blend used in one field operation, linked to its work order blend, with a double
 * rate, a string rate unit and a SortOrder.
 */
using System;

namespace CropRecordsPCL.Models.Fertilizer.FieldOperationBlend;

public interface IFieldOperationBlendProperties
{
    public Guid BlendID { get; set; }
    public Guid FieldOperationBlendID { get; set; }
    public Guid FieldOperationID { get; set; }
    public Guid FieldWorkOrderBlendID { get; set; }
    public double Rate { get; set; }
    public string RateUnit { get; set; }
    public long SortOrder { get; set; }
}
