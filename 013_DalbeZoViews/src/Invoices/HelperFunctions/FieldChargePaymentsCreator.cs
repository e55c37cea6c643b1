/*
 * Maps field-level charge payment DTOs onto charge row view models for an invoice. Besides copying
 * values, it marks a row whose additional farm service is not among the farm's active services. It
 * also prefixes the names and descriptions of first-time soil sampling or soil test charges with
 * "New Field ".
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

[SRDISingletonAndAsInterfaces]
public class FieldChargePaymentsCreator : IFieldChargePaymentsCreator
{
	public List<Invoice_ChargeRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFieldChargePaymentDTO> fieldChargePayments, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices)
	{
		return fieldChargePayments.Select(chPayments =>
		{
			return AddSingleFieldChargePayment(chPayments, commandMediator, isBeldavioInvoice, isCompletedInvoice, activeFarmServices);
		}).ToList();
	}

	private Invoice_ChargeRow_ViewModel AddSingleFieldChargePayment(InvoiceFieldChargePaymentDTO chargePayment, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices)
	{
		// A row counts as inactive only when it names a service, so a null or Guid.Empty id gives
		// false. When an id is set, the row is inactive if no active service matches it, and that
		// includes an empty activeFarmServices list, since All returns true on an empty sequence.
		var farmServiceIsInactive = chargePayment.AdditionalFarmServiceId is not null && chargePayment.AdditionalFarmServiceId != Guid.Empty
			&& activeFarmServices.All(x => x.AdditionalFarmServiceId != chargePayment.AdditionalFarmServiceId);

		// GetProperChargeName is applied separately to the type name and to the description, so
		// each is prefixed only if its own text matches. PaymentDateTicks is read as DateTime
		// ticks.
		var invoiceFieldChargePayment = new Invoice_ChargeRow_ViewModel(commandMediator, isBeldavioInvoice, isCompletedInvoice)
		{
			InvoiceChargePaymentID = chargePayment.InvoiceChargePaymentID,
			InvoiceChargeID = chargePayment.InvoiceChargeID,
			Amount = chargePayment.Amount,
			PaymentDate = new DateTime(chargePayment.PaymentDateTicks),
			ChargeTypeName = GetProperChargeName(chargePayment.InvoicePriceListChargeTypeName, chargePayment.IsFirstTimeCharge),
			ChargeTypeIdentifier = chargePayment.InvoicePriceListChargeTypeIdentifier,
			ChargeScheduleName = chargePayment.InvoicePriceListChargeScheduleName,
			ChargeCostTypeName = chargePayment.InvoicePriceListChargeCostTypeName,
			ChargeCostTypeIdentifier = chargePayment.InvoicePriceListChargeCostTypeIdentifier,
			ChargeAcres = chargePayment.InvoiceChargeAcres,
			ChargeAcresUnit = chargePayment.InvoiceChargeAcresUnit,
			AreaHasBeenOverridden = chargePayment.InvoiceChargeAreaHasBeenOverridden,
			ChargeDescription = GetProperChargeName(chargePayment.InvoiceChargeDescription, chargePayment.IsFirstTimeCharge),
			ChargeCost = chargePayment.InvoiceChargeCost,
			IsFirstTimeCharge = chargePayment.IsFirstTimeCharge,
			ChargeQuantity = chargePayment.InvoiceChargeQuantity,
			InvoiceFieldID = chargePayment.InvoiceFieldID,
			MinimumCharge = chargePayment.MinimumCharge,
			CalculatedCost = chargePayment.CalculatedCost,
			AdditionalFarmServiceId = chargePayment.AdditionalFarmServiceId,
			FarmServiceIsInactive = farmServiceIsInactive,
		};

		return invoiceFieldChargePayment;
	}

	/// <summary>
	/// For example, with isFirstTimeCharge true, "Soil Sampling Grid" becomes "New Field Soil
	/// Sampling Grid", and with it false the name comes back unchanged. "Soil Sampling" is matched
	/// through ContainsIgnoreCase, while "Soil Tests" goes through string.Contains, which is
	/// case-sensitive.
	/// </summary>
	private string GetProperChargeName(string chargeName, bool isFirstTimeCharge)
	{
		if (isFirstTimeCharge && (chargeName.ContainsIgnoreCase("Soil Sampling") || chargeName.Contains("Soil Tests")))
		{
			return "New Field " + chargeName;
		}

		return chargeName;
	}
}
