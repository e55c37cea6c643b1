/*
 * Turns a field's charge payment DTOs into charge row view models, given the invoice kind, whether
 * it is completed and the farm services still active.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IFieldChargePaymentsCreator
{
	List<Invoice_ChargeRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFieldChargePaymentDTO> fieldChargePayments, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices);
}
