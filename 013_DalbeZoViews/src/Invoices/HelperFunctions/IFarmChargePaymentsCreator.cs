/*
 * Turns a farm's charge payment DTOs into charge row view models; isBeldavioInvoice tells which
 * kind of invoice they belong to.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IFarmChargePaymentsCreator
{
	IEnumerable<Invoice_FarmChargeRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFarmChargePaymentDTO> farmChargePayments, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice);
}
