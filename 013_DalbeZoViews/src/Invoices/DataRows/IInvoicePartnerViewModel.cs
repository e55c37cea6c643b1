/*
 * An invoice that also records the company it is payable to.
 */
namespace DalbeZo.Views.Invoices.DataRows;

public interface IInvoicePartnerViewModel : IInvoice_Invoice_ViewModel
{
    Guid PayableToCompanyId { get; set; }
}
