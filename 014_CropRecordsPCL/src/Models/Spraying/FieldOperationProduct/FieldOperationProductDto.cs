/*
 * Plain data for one product applied in a field operation: ids, herbicide details, rate and rate
 * type, total quantity and unit, and acres. Notes is the only property declared nullable.
 */
namespace CropRecordsPCL.Models.Spraying.FieldOperationProduct;

public class FieldOperationProductDto : IFieldOperationProductProperties 
{
    public Guid FieldOperationID { get; set; }

    public Guid FieldOperationProductID { get; set; }

    public Guid FieldWorkOrderProductID { get; set; }

    public Guid HerbicideID { get; set; }

    public string HerbicideGroup { get; set; }

    public string HerbicideName { get; set; }

    public string HoursRainFast { get; set; }

    public string? Notes { get; set; }

    public string Rate { get; set; }

    public string RateType { get; set; }

    public double TotalQuantityOfProduct { get; set; }

    public string TotalQuantityUnit { get; set; }

    public double Acres { get; set; }
}
