namespace CropRecordsPCL.Models;

/// <summary>
/// A company block of the invoice report.
/// </summary>
public class InvoiceReportCompany
{
    public string CompanyName { get; set; }
    /// <summary>
    /// The sequences are stored by reference, not copied.
    /// </summary>
    public IEnumerable<InvoiceReportChargeGroup> Payments { get; set; }
    public IEnumerable<InvoiceReportChargeType> ChargeTypes { get; set; }
    public double CompanySubTotal { get; set; }

    /// <summary>
    /// Constructor to build Invoice Report Companies
    /// </summary>
    public InvoiceReportCompany(string companyName, IEnumerable<InvoiceReportChargeGroup> payments, IEnumerable<InvoiceReportChargeType> chargeTypes, double companyTotal)
    {
        CompanyName = companyName;
        Payments = payments;
        ChargeTypes = chargeTypes;
        // The companyTotal argument is stored as CompanySubTotal; it is not computed from
        // Payments.
        CompanySubTotal = companyTotal;
    }
}
