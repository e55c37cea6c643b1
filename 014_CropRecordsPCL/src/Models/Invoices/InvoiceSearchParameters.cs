/*
 * Carries the company filter and paging inputs for an invoice search; the filter defaults to an
 * empty string.
 */
namespace CropRecordsPCL.Models.Invoices;

#pragma warning disable CS8618
public class InvoiceSearchParameters
{
    public string CompanySearchString { get; set; } = string.Empty;

    public int CurrentPage { get; set; }

    public int PageSize { get; set; }
}
#pragma warning restore CS8618
