/*
 * Describes a kind of invoice charge by name, description, cost, whether it is billed by area, and
 * an optional area unit, with value equality on the first four of these.
 */
namespace CropRecordsPCL.Models;

/// <summary>
/// The Charge Type Class
/// </summary>
public class InvoiceReportChargeType : IEquatable<InvoiceReportChargeType>
{
    public string ChargeTypeName { get; set; }
    public bool IsAreaBased { get; set; }
    public string ChargeDescription { get; set; }
    public double ChargeCost { get; set; }
    public string? AreaUnit { get; set; }

    public InvoiceReportChargeType(string chargeTypeName, bool isAreaBased, double chargeCost, string chargeDescription, string? areaUnit)
    {
        ChargeTypeName = chargeTypeName;
        IsAreaBased = isAreaBased;
        ChargeDescription = chargeDescription;
        AreaUnit = areaUnit;
        ChargeCost = chargeCost;
    }

    /// <summary>
    /// Compares name, area flag, description and cost but not AreaUnit, so types that differ only
    /// in unit are equal; cost uses double.Equals, so two NaN costs also match.
    /// </summary>
    public bool Equals(InvoiceReportChargeType other)
    {
        if (other == null)
        {
            return false;
        }

        return ChargeTypeName == other.ChargeTypeName &&
               IsAreaBased == other.IsAreaBased &&
               ChargeDescription == other.ChargeDescription &&
               ChargeCost.Equals(other.ChargeCost);
    }
}
