/*
 * Builds farm row view models for an invoice. Each is resolved from the service provider, passed
 * the farm's fields, charge payments, active services, mediator and invoice flags through SetData,
 * and then given the farm's identifiers and acreage.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

[SRDISingletonAndAsInterfaces]
public class FarmInvoicesCreator : IFarmInvoicesCreator
{
	private IServiceProvider serviceProvider;
	public FarmInvoicesCreator(IServiceProvider serviceProvider)
	{
		this.serviceProvider = serviceProvider;
	}

	/// <summary>
	/// The list is built immediately, and the two flags apply to every farm in the batch.
	/// </summary>
	public List<Invoice_FarmRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFarmDTO> invoiceFarmDtos, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice)
	{
		return invoiceFarmDtos.Select(farmDto =>
		{
			return MakeSingleFarmRow(farmDto, commandMediator, isBeldavioInvoice, isCompletedInvoice);
		}).ToList();
	}

	public Invoice_FarmRow_ViewModel MakeSingleFarmRow(InvoiceFarmDTO farm, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice)
	{
		var viewModel = serviceProvider.GetRequiredService<Invoice_FarmRow_ViewModel>();
		viewModel.SetData(farm.Fields, farm.ChargePayments, commandMediator, isBeldavioInvoice, isCompletedInvoice, farm.ActiveFarmServices);
		viewModel.InvoiceFarmID = farm.InvoiceFarmID;
		viewModel.InvoiceID = farm.InvoiceID;
		viewModel.FarmID = farm.FarmID;
		viewModel.FarmName = farm.FarmName;
		viewModel.AcresGPS = farm.AcresGPS;
		viewModel.AcresUnit = farm.AcresUnit;
		// The annual and new SwatMap acre totals are copied as they are, with no conversion
		// against AcresUnit.
		viewModel.TotalAnnualSwatMapAcres = farm.TotalAnnualSwatMapAcres;
		viewModel.TotalNewSwatMapAcres = farm.TotalNewSwatMapAcres;
		return viewModel;
	}
}
