/*
 * Holds one partner invoice as a mutable data object implementing IInvoiceDTO, built either empty
 * and filled through its setters or all at once through the full constructor.
 */
using System;

namespace CropRecordsPCL.ServerConnection;

public class PartnerInvoiceDTO : IInvoiceDTO
{
    public PartnerInvoiceDTO()
    {
        
    }
    /// <summary>
    /// Sets every property. consultant1 may be omitted and then defaults to an empty string. farms
    /// is stored as the same list reference, so later changes to the caller's list show up here.
    /// </summary>
    public PartnerInvoiceDTO(Guid invoiceId, Guid companyId, string companyName,Guid payableToCompanyId, 
        List<InvoiceFarmDTO> farms, long dateTicks, bool completed, double total, bool isReadyToInvoice, string consultant1 = ""
    )
    {
        this.InvoiceID = invoiceId;
        this.CompanyID = companyId;
        this.CompanyName = companyName;
        this.PayableToCompanyID = payableToCompanyId;
        this.Completed = completed;
        this.Farms = farms;
        this.DateTicks = dateTicks;
        this.Total = total;
        this.IsReadyToInvoice = isReadyToInvoice;
        this.Consultant1 = consultant1;
    }
    public Guid InvoiceID {get ; set;}
    public Guid CompanyID { get ; set;}
    public string CompanyName { get ; set; }
    public Guid PayableToCompanyID {get ; set;}
    public List<InvoiceFarmDTO> Farms { get; set; }
    public long DateTicks { get; set; }
    public bool Completed { get ; set; }
    public double Total { get ; set; }
    public bool IsReadyToInvoice { get; set; }
    public string Consultant1 { get; set; } = "";
}
