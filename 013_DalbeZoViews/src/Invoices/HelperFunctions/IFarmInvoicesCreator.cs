/*
 * Builds invoice farm rows from farm DTOs, all at once or one at a time, given whether the invoice
 * is a Beldavio one and whether it is completed.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IFarmInvoicesCreator
{
	List<Invoice_FarmRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFarmDTO> invoiceFarmDtos, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice);
	Invoice_FarmRow_ViewModel MakeSingleFarmRow(InvoiceFarmDTO farm, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice);
}
