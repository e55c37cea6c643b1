/*
 * Holds one invoice charge line: the parent's name and GPS acres, the amount and cost, the names
 * and identifiers of the charge type and cost type, the charged area with its units, and a
 * description. All but three properties are set only through the constructor. ChargeTypeName can
 * be replaced later, while Notes and NumberOfDepths are not set by the constructor and start null
 * until a caller assigns them.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists;
using InvoicePriceListChargeCostTypes = CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public class PaymentData
{
    public PaymentData(string parentName, double amount, double chargeCost,
        string chargeTypeName, string chargeCostTypeName, double chargeArea, string chargeDescription,
        double parentAcresGps, string chargeAreaUnits, string chargeTypeIdentifier, string chargeCostTypeIdentifier)
    {
        ParentName = parentName;
        Amount = amount;
        ChargeCost = chargeCost;
        ChargeTypeName = chargeTypeName;
        ChargeTypeIdentifier = chargeTypeIdentifier;
        ChargeCostTypeName = chargeCostTypeName;
        ChargeCostTypeIdentifier = chargeCostTypeIdentifier;
        ChargeArea = chargeArea;
        ChargeAreaUnits = chargeAreaUnits;
        ChargeDescription = chargeDescription;
        ParentAcresGps = parentAcresGps;
    }

    public string? ParentName { get; }
    public double Amount { get; }
    public double ChargeCost { get; }
    public string? ChargeTypeName { get; set; }
    public string? ChargeTypeIdentifier { get; }
    public string? ChargeCostTypeName { get; }
    public string? ChargeCostTypeIdentifier { get; }
    public double ChargeArea { get; }
    public string? ChargeAreaUnits { get; }
    public string? ChargeDescription { get; }
    public double ParentAcresGps { get; }
    public string? Notes { get; set; }
    public string? NumberOfDepths { get; set; }


    /// <summary>
    /// Any cost type identifier other than the Single cost type's counts as area-based, so
    /// unrecognised identifiers fall on the area-based side.
    /// </summary>
    public bool IsAreaBased =>
        ChargeCostTypeIdentifier != InvoicePriceListChargeCostTypes.InvoiceCostTypes.Single;
}
