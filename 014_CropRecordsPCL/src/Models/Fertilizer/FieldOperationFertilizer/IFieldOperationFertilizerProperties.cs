/*
 * Declares a fertilizer used in one field operation, linked to its work order fertilizer, with a
 * double rate, a string rate unit and a SortOrder.
 */
using System;

namespace CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;

public interface IFieldOperationFertilizerProperties
{
    public Guid FertilizerID { get; set; }
    public Guid FieldOperationFertilizerID { get; set; }
    public Guid FieldOperationID { get; set; }
    public Guid FieldWorkOrderFertilizerID { get; set; }
    public double Rate { get; set; }
    public string RateUnit { get; set; }
    public long SortOrder { get; set; }
}
