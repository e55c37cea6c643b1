/*
 * Carries one invoice's data for transfer: its company, partner country, date as ticks, completion
 * flag, total, annual acres, extra fees and a list of per-farm DTOs. It implements IInvoiceDTO and
 * holds data only; both constructors just fill properties.
 */
using CropRecordsPCL.Models.Invoices;

namespace CropRecordsPCL.ServerConnection;

public class BeldavioInvoiceDTO : IInvoiceDTO {
    /// <summary>
    /// Every default instance gets a new random InvoiceID. CompanyName and PartnerCountry stay
    /// null, numbers stay 0 and Farms is an empty list.
    /// </summary>
    public BeldavioInvoiceDTO() {
        this.InvoiceID = Guid.NewGuid();
    }

    /// <summary>
    /// Each argument is stored as given, and the farms list is kept by reference. A null farms
    /// argument replaces the empty-list default with null.
    /// </summary>
    public BeldavioInvoiceDTO(Guid invoiceId, 
        Guid companyId, 
        string companyName, 
        string partnerCountry, 
        List<InvoiceFarmDTO> farms, 
        long dateTicks, 
        bool completed, 
        double total,
        double annualAcres,
        double additionalFees) {
        this.InvoiceID = invoiceId;
        this.CompanyID = companyId;
        this.CompanyName = companyName;
        this.PartnerCountry = partnerCountry;
        this.Farms = farms;
        this.DateTicks = dateTicks;
        this.Completed = completed;
        this.Total = total;
        this.AnnualAcres = annualAcres;
        this.AdditionalFees = additionalFees;
    }

    public Guid InvoiceID { get; set; }
    public Guid CompanyID { get; set; }
    public string CompanyName { get; set; }
    public string PartnerCountry { get; set; }
    public List<InvoiceFarmDTO> Farms { get; set; } = new List<InvoiceFarmDTO>();
    public long DateTicks { get; set; }
    public bool Completed { get; set; }
    public double Total { get; set; }
    public double AnnualAcres { get; set; }
    public double AdditionalFees { get; set; }
}
