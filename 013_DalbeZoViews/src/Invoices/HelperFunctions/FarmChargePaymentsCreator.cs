/*
 * Maps farm-level charge payment DTOs one-to-one onto farm charge row view models, and hands each
 * row the command mediator and the Beldavio flag.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Invoices.HelperFunctions;

[SRDISingletonAndAsInterfaces]
public class FarmChargePaymentsCreator : IFarmChargePaymentsCreator
{
	/// <summary>
	/// The Select is returned without ToList, so rows are built lazily and each enumeration of the
	/// result creates a new set of row objects.
	/// </summary>
	public IEnumerable<Invoice_FarmChargeRow_ViewModel> MakeViewModels(IEnumerable<InvoiceFarmChargePaymentDTO> farmChargePayments, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice)
	{
		return farmChargePayments.Select(chPayments =>
		{
			return AddSingleFarmChargePayment(chPayments, commandMediator, isBeldavioInvoice);
		});
	}

	private Invoice_FarmChargeRow_ViewModel AddSingleFarmChargePayment(InvoiceFarmChargePaymentDTO chargePayment, InvoiceCommandMediator commandMediator, bool isBeldavioInvoice)
	{
		// Values are copied straight across under shorter names: the InvoicePriceList and Invoice
		// prefixes are dropped, InvoiceChargeArea and its unit land in ChargeAcres and
		// ChargeAcresUnit, and PaymentDateTicks is read as DateTime ticks, so 0 becomes 1 January
		// 0001.
		var invoiceFarmChargePayment = new Invoice_FarmChargeRow_ViewModel(commandMediator, isBeldavioInvoice)
		{
			InvoiceChargePaymentID = chargePayment.InvoiceChargePaymentID,
			InvoiceChargeID = chargePayment.InvoiceChargeID,
			Amount = chargePayment.Amount,
			PaymentDate = new DateTime(chargePayment.PaymentDateTicks),
			ChargeTypeName = chargePayment.InvoicePriceListChargeTypeName,
			ChargeTypeIdentifier = chargePayment.InvoicePriceListChargeTypeIdentifier,
			ChargeScheduleName = chargePayment.InvoicePriceListChargeScheduleName,
			ChargeCostTypeName = chargePayment.InvoicePriceListChargeCostTypeName,
			ChargeCostTypeIdentifier = chargePayment.InvoicePriceListChargeCostTypeIdentifier,
			ChargeDescription = chargePayment.InvoiceChargeDescription,
			ChargeCost = chargePayment.InvoiceChargeCost,
			ChargeQuantity = chargePayment.InvoiceChargeQuantity,
			InvoiceFarmID = chargePayment.InvoiceFarmID,
			MinimumCharge = chargePayment.MinimumCharge,
			CalculatedCost = chargePayment.CalculatedCost,
			ChargeAcres = chargePayment.InvoiceChargeArea,
			ChargeAcresUnit = chargePayment.InvoiceChargeAreaUnit
		};

		return invoiceFarmChargePayment;
	}
}
