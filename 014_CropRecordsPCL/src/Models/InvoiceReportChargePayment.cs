/*
 * Holds one charge on an invoice: its amount, its charge type, the GPS area and area unit it
 * covers, and a whole-number quantity.
 */
namespace CropRecordsPCL.Models;

public class InvoiceReportChargePayment
{
    public double ChargeAmount { get; set; }
    public InvoiceReportChargeType ChargeType { get; set; }
    public double AcresGPS { get; set; }
    public string AreaUnit { get; set; }
    public int Quantity { get; set; }

    /// <summary>
    /// Constructor to build Invoice Report Payments
    /// </summary>
    public InvoiceReportChargePayment(double chargeCost, InvoiceReportChargeType chargeType, double acresGPS, string areaUnit, int quantity)
    {
        // The chargeCost argument becomes ChargeAmount; nothing is checked or computed here.
        ChargeAmount = chargeCost;
        ChargeType = chargeType;
        AcresGPS = acresGPS;
        AreaUnit = areaUnit;
        Quantity = quantity;
    }
}
