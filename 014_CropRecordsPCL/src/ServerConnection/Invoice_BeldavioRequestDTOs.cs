using CropRecordsPCL.Models.Invoices;
using CropRecordsPCL.Models.Invoices.InvoiceCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceChargePayments;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges;

namespace CropRecordsPCL.ServerConnection;

#region Invoice_GetByID
/// <summary>
/// Make a copy of the invoice by searching for the invoice table using the given id.
/// </summary>
public class Invoice_GetByID_RequestDTO {
    /// <summary>
    /// unique identifier of the invoice
    /// </summary>
    public Guid InvoiceID { get; set; } = Guid.Empty;
}

#endregion

#region PartnerInvoices_GetByCompanyID
/// <summary>
/// Partner (ATA) broadcasting to each FarmCompany (client).
/// Make a copy of the invoice for each farmCompany (clientCompany) related to the
/// given partner company. Also retrieve all the invoices' associated attachments and return
/// a BeldavioInvoices_Empty_ResultDTO object. 
/// </summary>
public class PartnerInvoices_GetByCompanyID_RequestDTO {

    /// <summary>
    /// Asks the server for the summary form of the invoices instead of the full detail.
    /// </summary>
    public bool ShouldReturnSummary { get; set; }
    /// <summary>
    /// Partner whose related farm company invoices are returned.
    /// </summary>
    public Guid PartnerCompanyID { get; set; }
}
#endregion

#region PartnerInvoice_MakeWithCompanyID
/// <summary>
/// Make a partner invoice from a company ID
/// </summary>
[Obsolete("Replaced by BuildAndFetch methods. Left for backwards compatibility with old server requests.")]
public class PartnerInvoice_MakeWithCompanyID_RequestDTO {
    /// <summary>
    /// unique identifier of the clientCompany in which we are creating an invoice for.
    /// </summary>
    public Guid CompanyID { get; set; } = Guid.Empty;
}
#endregion

#region PartnerInvoices_MakeWithFarmIDs
/// <summary>
/// Make a partner invoice from a collection of farm ids
/// </summary>
[Obsolete("Replaced by BuildAndFetch methods. Left for backwards compatibility with old server requests.")]
public class PartnerInvoices_MakeWithFarmIDs_RequestDTO {
    /// <summary>
    /// Summary flag, as in the other list requests.
    /// </summary>
    public bool ShouldReturnSummary { get; set; }
    /// <summary>
    /// Company the built invoices are payable by, with Guid.Empty meaning unset.
    /// </summary>
    public Guid PayableCompanyID { get; set; } = Guid.Empty;
    /// <summary>
    /// Farms to invoice. An empty list is the default.
    /// </summary>
    public List<Guid> FarmIDs { get; set; } = new List<Guid>();
}
#endregion

#region PartnerInvoices_UpdateAndCompleteInvoices
/// <summary>
/// Carries the updated partner invoices to be saved and marked complete in a single request.
/// </summary>
public class PartnerInvoices_UpdateAndCompleteInvoices_RequestDTO
{
    /// <summary>
    /// No initializer, so it is null unless set.
    /// </summary>
    public UpdatePartnerInvoicesDTO UpdatedPartnerInvoiceDtos { get; set; }
}
#endregion

#region BeldavioInvoice_GetByCompanyID
/// <summary>
/// Get a singular beldavioInvoice by the company that was invoice (payable entity)
/// </summary>
public class BeldavioInvoice_GetByCompanyID_RequestDTO {
    /// <summary>
    /// Guid.Empty means no company was given.
    /// </summary>
    public Guid CompanyID { get; set; } = Guid.Empty;
}
#endregion

#region BeldavioInvoice_GetAll
/// <summary>
/// Request for every invoice. The flag chooses between summary and full detail.
/// </summary>
public class BeldavioInvoice_GetAll_RequestDTO {
    public bool ShouldReturnSummary { get; set; }
}
#endregion

#region BeldavioInvoices_BuildAndFetchIncompleteInvoices
/// <summary>
/// Partner (ATA) broadcasting to each FarmCompany (client).
/// Make a broadcasted copy (order of operations matter in router.cs) of a
/// beldavioInvoice per each partner company. Also retrieve all the invoices' associated attachments and return
/// a BeldavioInvoices_Empty_ResultDTO object. 
/// </summary>
public class BeldavioInvoices_BuildAndFetchIncompleteInvoices_RequestDTO {
    /// <summary>
    /// Partner whose incomplete invoices are built or fetched.
    /// </summary>
    public Guid PartnerCompanyID { get; set; } = Guid.Empty;
    public bool ShouldReturnSummary { get; set; }
}
#endregion

#region PartnerInvoices_BuildAndFetchIncompleteInvoices
/// <summary>
/// Partner (ATA) broadcasting to each FarmCompany (client).
/// Make a broadcasted copy (order of operations matter in router.cs) of a
/// beldavioInvoice per each partner company. Also retrieve all the invoices' associated attachments and return
/// a BeldavioInvoices_Empty_ResultDTO object. 
/// </summary>
public class PartnerInvoices_BuildAndFetchIncompleteInvoices_RequestDTO {
    /// <summary>
    /// Farm company being invoiced. PartnerId, by contrast, has no explicit default.
    /// </summary>
    public Guid FarmCompanyID { get; set; } = Guid.Empty;
    public Guid PartnerId { get; set; }
    public bool ShouldReturnSummary { get; set; }
}
#endregion

#region BeldavioInvoice_MakeWithPartnerCompanyID
/// <summary>
/// Generate a beldavioInvoice of the request object. Also retrieve all the invoice's associated attachments and return
/// a BeldavioInvoice_Empty_ResultDTO object. 
/// </summary>
[Obsolete("Replaced by BuildAndFetch methods. Left for backwards compatibility with old server requests.")]
public class BeldavioInvoice_MakeWithPartnerCompanyID_RequestDTO {
    /// <summary>
    /// unique identifier of the partner company sending out the invoice objects
    /// </summary>
    public Guid PartnerCompanyID { get; set; } = Guid.Empty;
}
#endregion

#region BeldavioInvoices_MakeWithPartnerCompanyIDs
/// <summary>
/// Partner (ATA) broadcasting to each FarmCompany (client).
/// Make a broadcasted copy (order of operations matter in router.cs) of a
/// beldavioInvoice per each partner company. Also retrieve all the invoices' associated attachments and return
/// a BeldavioInvoices_Empty_ResultDTO object. 
/// </summary>
[Obsolete("Replaced by BuildAndFetch methods. Left for backwards compatibility with old server requests.")]
public class BeldavioInvoices_MakeWithPartnerCompanyIDs_RequestDTO {
    /// <summary>
    /// Summary flag, as in the other list requests.
    /// </summary>
    public bool ShouldReturnSummary { get; set; }
    /// <summary>
    /// One invoice is made per partner company id. An empty list is the default.
    /// </summary>
    public List<Guid> PartnerCompanyIDs { get; set; } = new List<Guid>();
}
#endregion

#region BeldavioInvoices_UpdateAndCompleteInvoices
/// <summary>
/// Carries the updated invoices to be saved and marked complete. The payload is null unless set.
/// </summary>
public class BeldavioInvoices_UpdateAndCompleteInvoices_RequestDTO {
    public UpdateBeldavioInvoicesDTO UpdatedBeldavioInvoiceDtos { get; set; }
}
#endregion

#region BeldavioInvoices_GetByInvoiceID
/// <summary>
/// Fetches one invoice by its id.
/// </summary>
public class BeldavioInvoice_GetByInvoiceID_RequestDTO {
    /// <summary>
    /// unique identifier of the invoice of attachments for this invoice
    /// </summary>
    public Guid InvoiceId { get; set; }
}
#endregion

#region PartnerInvoice_GetByInvoiceID
/// <summary>
/// Fetches one partner invoice by its id.
/// </summary>
public class PartnerInvoice_GetByInvoiceID_RequestDTO {
    /// <summary>
    /// unique identifier of the invoice of attachments for this invoice
    /// </summary>
    public Guid InvoiceId { get; set; }
}
#endregion

#region PartnerInvoices_UpdateByInvoiceID
/// <summary>
/// Sets the ready-to-invoice state for a single partner invoice.
/// </summary>
public class PartnerInvoiceUpdateRequestDTO
{
    /// <summary>
    /// unique identifier of the invoice of attachments for this invoice
    /// </summary>
    public Guid InvoiceId { get; set; }
    /// <summary>
    /// the invoice is complete at this point (which is only conditionally set after a call)
    /// </summary>
    public bool IsReadyToInvoice { get; set; }
}
#endregion

/// <summary>
/// Paged request for invoices. The search parameters are never null by default.
/// </summary>
public class BeldavioInvoiceGetAllPaginatedRequestDTO
{
    public InvoiceSearchParameters SearchParameters { get; set; } = new InvoiceSearchParameters();
    public bool ShouldReturnSummary { get; set; }
}

/// <summary>
/// Paged request for partner invoices, narrowed to one partner company.
/// </summary>
public class PartnerInvoiceGetAllPaginatedRequestDTO
{
    public Guid PartnerCompanyId { get; set; }
    public InvoiceSearchParameters SearchParameters { get; set; } = new InvoiceSearchParameters();
    public bool ShouldReturnSummary { get; set; }
}
