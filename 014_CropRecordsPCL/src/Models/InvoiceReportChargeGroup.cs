/*
 * Groups the charges of one invoice line together with its parent name, field owner, GPS area and
 * unit, ownership share, notes and depth count. The constructor only copies its arguments into
 * settable properties and checks nothing.
 */
namespace CropRecordsPCL.Models;

public class InvoiceReportChargeGroup
{
    public string ParentName { get; set; }
    public string FieldOwner { get; set; }
    public IEnumerable<InvoiceReportChargePayment> Charges { get; set; }
    public string Notes { get; set; }
    public string NumberOfDepths { get; set; }
    public double AcresGPS { get; set; }
    public string AreaUnit { get; set; }
    public double PercentageOwned { get; set; }

    /// <summary>
    /// Constructor to build Invoice Report Charge Groups
    /// </summary>
    public InvoiceReportChargeGroup(string parentName, IEnumerable<InvoiceReportChargePayment> charges, double acresGps, string areaUnit, string fieldOwner, double percentageOwned, string notes, string numberOfDepths)
    {
        ParentName = parentName;
        FieldOwner = fieldOwner;
        // The caller's sequence is kept itself, not copied, so a lazy query runs again each time
        // Charges is enumerated.
        Charges = charges;
        AcresGPS = acresGps;
        AreaUnit = areaUnit;
        PercentageOwned = percentageOwned;
        Notes = notes;
        NumberOfDepths = numberOfDepths;
    }
}
