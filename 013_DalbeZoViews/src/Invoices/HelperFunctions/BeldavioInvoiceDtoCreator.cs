/*
 * Turns Beldavio invoice DTOs into invoice view models and back. Each view model is resolved from
 * the service provider and handed the invoice's farms and the shared command mediator through
 * SetData, then the invoice's scalar values are copied onto it. The reverse direction wraps the
 * output of the inherited MakeSingleInvoiceDTO in an UpdateBeldavioInvoicesDTO. A static helper
 * starts a new Beldavio invoice DTO from a company summary.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

[SRDISingletonAndAsInterfaces]
public class BeldavioInvoiceDtoCreator : InvoiceDTOCreator, IBeldavioInvoiceCreator
{
	IServiceProvider serviceProvider;
	public BeldavioInvoiceDtoCreator(IServiceProvider serviceProvider)
	{
		this.serviceProvider = serviceProvider;
	}

	/// <summary>
	/// ToList runs the mapping at once, so every invoice view model is resolved and filled before
	/// the list is returned, and all of them share the one commandMediator.
	/// </summary>
	public List<IInvoice_Invoice_ViewModel> MakeViewModels(IEnumerable<BeldavioInvoiceDTO> beldavioInvoiceDtos, InvoiceCommandMediator commandMediator)
	{
		return beldavioInvoiceDtos.Select(invoiceDto => MakeSingleBeldavioInvoice(invoiceDto, commandMediator)).ToList();
	}

	public IInvoice_Invoice_ViewModel MakeViewModel(BeldavioInvoiceDTO beldavioInvoiceDto, InvoiceCommandMediator commandMediator)
	{
		return MakeSingleBeldavioInvoice(beldavioInvoiceDto, commandMediator);
	}

	private IInvoice_Invoice_ViewModel MakeSingleBeldavioInvoice(BeldavioInvoiceDTO dataInvoice, InvoiceCommandMediator commandMediator)
	{
		// A fresh view model comes from the container for each invoice, so the container's
		// lifetime for Invoice_BeldavioInvoice_ViewModel decides whether invoices share state.
		var invoice = serviceProvider.GetRequiredService<Invoice_BeldavioInvoice_ViewModel>();
		invoice.Completed = dataInvoice.Completed;
		invoice.SetData(dataInvoice.Farms, commandMediator);
		invoice.InvoiceID = dataInvoice.InvoiceID;
		invoice.CompanyName = dataInvoice.CompanyName;
		invoice.PartnerCountry = dataInvoice.PartnerCountry;
		invoice.CompanyID = dataInvoice.CompanyID;
		// DateTicks is read as DateTime ticks, so a value of 0 gives midnight on 1 January 0001,
		// and the resulting Kind is Unspecified.
		invoice.Date = new DateTime(dataInvoice.DateTicks);
		invoice.Total = dataInvoice.Total;
		invoice.AnnualAcres = dataInvoice.AnnualAcres;
		invoice.AdditionalFees = dataInvoice.AdditionalFees;

		return invoice;
	}

	public UpdateBeldavioInvoicesDTO MakeUpdatedBeldavioInvoiceDtos(IEnumerable<IInvoice_Invoice_ViewModel> viewModels)
	{
		return new UpdateBeldavioInvoicesDTO()
		{
			UpdatedInvoices = viewModels.Select(MakeSingleInvoiceDTO).ToList()
		};
	}

	/// <summary>
	/// The new DTO has Guid.Empty as its InvoiceID and an empty farm list, so only the company name
	/// and ID come from the summary.
	/// </summary>
	public static BeldavioInvoiceDTO MakeBeldavioInvoiceDTOFromSummary(CropRecordsPCL.Models.CompanySummary companySummary)
	{
		return new BeldavioInvoiceDTO
		{
			CompanyName = companySummary.CompanyName,
			CompanyID = companySummary.CompanyID,
			InvoiceID = Guid.Empty,
			Farms = new List<InvoiceFarmDTO>()
		};
	}
}
