/*
 * Builds field row view models for an invoice. Each row receives the field charge payments creator
 * along with its charge payments, mediator, GPS acres, flags and active farm services, so the row
 * can build its own charge rows. Owners and soil test packages are mapped here.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

[SRDISingletonAndAsInterfaces]
public class FieldInvoicesCreator : IFieldInvoicesCreator
{
	IFieldChargePaymentsCreator fieldChargePaymentsCreator;
	public FieldInvoicesCreator(IFieldChargePaymentsCreator fieldChargePaymentsCreator)
	{
		this.fieldChargePaymentsCreator = fieldChargePaymentsCreator;
	}

	/// <summary>
	/// Every row shares the same flags and the same activeFarmServices list, and ToList builds all
	/// of them immediately.
	/// </summary>
	public List<Invoice_FieldRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFieldDTO> fieldInvoiceDtos, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices)
	{
		return fieldInvoiceDtos.Select(fieldDtos =>
		{
			return MakeSingleFieldRow(fieldDtos, commandMediator, isBeldavioInvoice, isCompletedInvoice, activeFarmServices);
		}).ToList();
	}

	public Invoice_FieldRow_ViewModel MakeSingleFieldRow(InvoiceFieldDTO fieldRow, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices)
	{
		// A null ChargeSoilTestPackages leaves SoilTestPackages null rather than empty, whereas
		// FieldOwners is built from an empty sequence in that case.
		var viewModel = new Invoice_FieldRow_ViewModel(fieldChargePaymentsCreator, fieldRow.ChargePayments, commandMediator, fieldRow.AcresGPS, isBeldavioInvoice, isCompletedInvoice, activeFarmServices)
		{
			InvoiceFieldID = fieldRow.InvoiceFieldID,
			InvoiceFarmID = fieldRow.InvoiceFarmID,
			FieldID = fieldRow.FieldID,
			FieldName = fieldRow.FieldName,
			FieldOwners = new(MakeFieldOwnerViewModels(fieldRow.FieldOwners)),
			SoilTestPackages = fieldRow.ChargeSoilTestPackages?.Select(x => new InvoiceFieldSoilTestPackage(x.InvoiceChargeId, x.SoilTestPackage, x.NumberOfDepths)).ToList()
		};

		return viewModel;
	}

	private IEnumerable<InvoiceFieldOwnerViewModel> MakeFieldOwnerViewModels(IEnumerable<InvoiceFieldOwnerDTO> fieldOwnerDtos)
	{
		// A null owner list yields an empty list, so the FieldOwners constructor always receives a
		// sequence.
		if (fieldOwnerDtos == null)
			return new List<InvoiceFieldOwnerViewModel>();

		return fieldOwnerDtos.Select(x => new InvoiceFieldOwnerViewModel
		{
			OwnerName = x.OwnerName,
			Percentage = x.Percentage
		});
	}
}
