/*
 * Builds invoice field rows from field DTOs, in bulk or one at a time; each call also takes the
 * command mediator, the invoice kind, its completion state and the active farm services.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IFieldInvoicesCreator
{
	List<Invoice_FieldRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFieldDTO> fieldInvoiceDtos, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices);
	Invoice_FieldRow_ViewModel MakeSingleFieldRow(InvoiceFieldDTO fieldRow, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices);
}
