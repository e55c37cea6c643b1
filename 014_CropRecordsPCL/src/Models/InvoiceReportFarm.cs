namespace CropRecordsPCL.Models;

/// <summary>
/// A farm block of the invoice report.
/// </summary>
public class InvoiceReportFarm
{
    /// <summary>
    /// One farm block of the invoice, with its totals passed in rather than computed here.
    /// </summary>
    public string FarmName { get; set; }
    public IEnumerable<InvoiceReportChargeGroup> Payments { get; set; }
    public IEnumerable<InvoiceReportChargeType> ChargeTypes { get; set; }
    public double FarmTotal { get; set; }
    public double GPSArea { get; set; }
    public double TotalAnnualSwatMapAcres { get; set; }
    public double TotalNewSwatMapAcres { get; set; }

    /// <summary>
    /// Constructor to build Invoice Report Farms
    /// </summary>
    /// <param name="farmName">
    /// The display name of the farm.
    /// </param>
    /// <param name="payments">
    /// An enumerable of Invoice Report Payments.
    /// </param>
    /// <param name="chargeTypes">
    /// An enumerable of Invoice Report Charge Types.
    /// </param>
    public InvoiceReportFarm(string farmName, IEnumerable<InvoiceReportChargeGroup> payments, IEnumerable<InvoiceReportChargeType> chargeTypes, double farmTotal, double gpsArea, double totalAnnualSwatMapAcres, double totalNewSwatMapAcres)
    {
        FarmName = farmName;
        Payments = payments;
        ChargeTypes = chargeTypes;
        // FarmTotal, GPSArea and the SWAT map acre totals are stored as given; nothing here checks
        // them against Payments.
        FarmTotal = farmTotal;
        GPSArea = gpsArea;
        TotalAnnualSwatMapAcres = totalAnnualSwatMapAcres;
        TotalNewSwatMapAcres = totalNewSwatMapAcres;
    }
}
