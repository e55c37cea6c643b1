/*
 * One product in a field operation, linked to the operation, a work-order product and a herbicide,
 * with group, name, rain-fast hours, notes, rate and rate type as strings, total quantity as a
 * double with a string unit, and acres as a double.
 */
using System;

namespace CropRecordsPCL.Models.Spraying.FieldOperationProduct;

public interface IFieldOperationProductProperties
{
    Guid FieldOperationID { get; set; }
    Guid FieldOperationProductID { get; set; }
    Guid FieldWorkOrderProductID { get; set; }
    Guid HerbicideID { get; set; }
    string HerbicideGroup { get; set; }
    string HerbicideName { get; set; }
    string HoursRainFast { get; set; }
    string Notes { get; set; }
    /// <summary>
    /// Rate is a string here, unlike the double Rate on seed rate records.
    /// </summary>
    string Rate { get; set; }
    string RateType { get; set; }
    double TotalQuantityOfProduct { get; set; }
    string TotalQuantityUnit { get; set; }
    double Acres { get; set; }

}
