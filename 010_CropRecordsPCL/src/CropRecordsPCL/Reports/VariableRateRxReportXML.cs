/*
 * Defines how one zone of a variable-rate prescription report, and each product applied in that
 * zone, are written to XML.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using Newtonsoft.Json;
using Scrutor;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Formatting = Newtonsoft.Json.Formatting;

namespace CropRecordsPCL.Reports;

/// <summary>
/// Serialized under the type name ZoneRow.
/// </summary>
[XmlType("ZoneRow")]
public class VariableRateRxReportZone
{
    public int                              Zone            { get; set; }
    public double                           ZoneAcres       { get; set; }
    public List<VariableRateRxReportZoneProduct> ZoneProducts { get; set; } = new List<VariableRateRxReportZoneProduct>();
    /// <summary>
    /// Each rate reads ZoneProducts by position, and serialization reads all five, so the list
    /// needs at least five entries by then. The empty setter only lets XmlSerializer include the
    /// property, and it discards any value read back.
    /// </summary>
    public string                           ZoneProductRate1 { get { return ZoneProducts[0].Rate; } set { } }
    public string                           ZoneProductRate2 { get { return ZoneProducts[1].Rate; } set { } }
    public string                           ZoneProductRate3 { get { return ZoneProducts[2].Rate; } set { } }
    public string                           ZoneProductRate4 { get { return ZoneProducts[3].Rate; } set { } }
    public string                           ZoneProductRate5 { get { return ZoneProducts[4].Rate; } set { } }
    public NutrientsDto ApplicationNutrients        { get; set; } = new NutrientsDto();
    public string                           ApplicationNutrientsString
    {
        // The nutrient text is rebuilt from ApplicationNutrients on every read.
        get => ApplicationNutrients.ToNutrientString();
        set { }
    }
    public NutrientsDto                     CropPlantingNutrients       { get; set; } = new NutrientsDto();
    public string                           CropPlantingNutrientsString
    {
        get => CropPlantingNutrients.ToNutrientString();
        set { }
    }
    public string                           ZoneColor       { get; set; } = "#FFFFFF";
    public string                           ZoneName        { get; set; } = "#FFFFFF";
    public string                           ZoneYieldGoal   { get; set; } = "";
}

[XmlType("ZoneProductProperties")]
public class VariableRateRxReportZoneProduct
{
    /// <summary>
    /// The copy keeps product identity, unit, layer and tank operation but not Rate, which starts
    /// empty.
    /// </summary>
    public VariableRateRxReportZoneProduct Copy()
    {
        return new VariableRateRxReportZoneProduct
        {
            ProductName     = this.ProductName,
            VRShortName     = this.VRShortName,
            ProductUnit     = this.ProductUnit,
            IsBlend         = this.IsBlend,
            ProductId       = this.ProductId,
            Layer           = this.Layer,
            TankOperation   = this.TankOperation,
        };
    }
    /// <summary>
    /// These are public fields, which XmlSerializer writes just like properties.
    /// </summary>
    public string                       ProductName = string.Empty;
    public string                       VRShortName = string.Empty;
    public Guid                         ProductId   = Guid.Empty; 
    public string                       TankOperation = string.Empty;
    public string                       Rate        = string.Empty;
    public int                          Layer;
    /// <summary>
    /// ProductUnit is neither written to nor read from XML, so it is lost in an XML round trip.
    /// </summary>
    [XmlIgnore]
    public RatePerAreaUnitOfMeasure     ProductUnit;
    public bool                         IsBlend;
}
