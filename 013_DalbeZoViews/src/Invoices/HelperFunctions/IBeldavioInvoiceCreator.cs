/*
 * Turns Beldavio invoice DTOs into invoice view models, one or many, given a command mediator, and
 * gathers edited view models back into one update DTO.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IBeldavioInvoiceCreator
{
	List<IInvoice_Invoice_ViewModel> MakeViewModels(IEnumerable<BeldavioInvoiceDTO> beldavioInvoiceDtos, InvoiceCommandMediator commandMediator);
	IInvoice_Invoice_ViewModel MakeViewModel(BeldavioInvoiceDTO beldavioInvoiceDto, InvoiceCommandMediator commandMediator);
	UpdateBeldavioInvoicesDTO MakeUpdatedBeldavioInvoiceDtos(IEnumerable<IInvoice_Invoice_ViewModel> viewModels);
}
