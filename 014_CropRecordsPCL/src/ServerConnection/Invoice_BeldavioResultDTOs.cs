/*
 * Response containers that wrap single invoices, invoice lists, paginated lists with a count, an
 * empty result, and a ready-to-invoice flag.
 */
namespace CropRecordsPCL.ServerConnection;

public class Invoice_PartnerSingle_ResultDTO {

    /// <summary>
    /// Defaults to a new PartnerInvoiceDTO, so the property is non-null unless set to null.
    /// </summary>
    public PartnerInvoiceDTO PartnerInvoice { get; set; } = new PartnerInvoiceDTO();
}

/// <summary>
/// The default invoice gets a fresh random InvoiceID from the BeldavioInvoiceDTO constructor.
/// </summary>
public class Invoice_BeldavioSingle_ResultDTO {

    public BeldavioInvoiceDTO BeldavioInvoice { get; set; } = new BeldavioInvoiceDTO();
}

public class Invoice_PartnerList_ResultDTO {

    public List<PartnerInvoiceDTO> PartnerInvoices { get; set; } = new List<PartnerInvoiceDTO>();
}

public class Invoice_BeldavioList_ResultDTO {

    public List<BeldavioInvoiceDTO> BeldavioInvoices { get; set; } = new List<BeldavioInvoiceDTO>();
}

/// <summary>
/// TotalCount is set independently and is not derived from the list's length.
/// </summary>
public class BeldavioInvoiceListPaginatedResultDTO
{
    public List<BeldavioInvoiceDTO> BeldavioInvoices { get; set; } = new List<BeldavioInvoiceDTO>();
    public int TotalCount { get; set; }
}

public class PartnerInvoiceListPaginatedResultDTO
{
    public List<PartnerInvoiceDTO> PartnerInvoices { get; set; } = new List<PartnerInvoiceDTO>();
    public int TotalCount { get; set; }
}

/// <summary>
/// Carries no data, for responses with nothing to return.
/// </summary>
public class Invoice_Empty_Result { }

public class PartnerInvoiceUpdateResultDTO
{
    public bool IsReadyToInvoice { get; set; }
}
