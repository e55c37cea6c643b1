/*
 * Builds printable documents from a Beldavio invoice view model. Farms are ordered by name and
 * each farm's charges are flattened into payment rows. Those rows then yield the charge list, the
 * charge types and the total for a single InvoiceReportCompany.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public class BeldavioInvoiceToDocumentConverter : IInvoiceToDocumentConverter
{
	/// <summary>
	/// Invoices that are not Beldavio give an empty list, not an exception.
	/// </summary>
	public IEnumerable<IInvoiceDocument> Convert(IInvoice_Invoice_ViewModel invoice, string statusText)
	{
		if (invoice is IInvoice_Beldavio_ViewModel vm)
		{
			return new List<IInvoiceDocument> { new BeldavioInvoiceDocument(MakeInvoiceReportCompany(vm), vm.PartnerCountry, statusText) };
		}

		return new List<IInvoiceDocument>();
	}

	private InvoiceReportCompany MakeInvoiceReportCompany(IInvoice_Beldavio_ViewModel invoiceViewModel)
	{
		var payments = invoiceViewModel.Farms
			.OrderBy(o => o.FarmName)
			.SelectMany(f => InvoiceDocumentPaymentDataCreator.GetInvoiceCharges(InvoiceFarmSummaryDocumentData.FromFarmViewModel(f), false)).ToList();

		var charges = InvoiceDocumentChargeCreator.MakeInvoiceChargePayments(payments, "", _ => 100, false);

		// The total is the plain sum of Amount over the flattened payments, so an invoice with no
		// farms gives 0.
		var total = GetTotal(payments);
		var businessChargeTypes = InvoiceDocumentChargeCreator.GetChargeTypes(payments);

		return new InvoiceReportCompany(invoiceViewModel.CompanyName, charges, businessChargeTypes, total);
	}

	private double GetTotal(IEnumerable<PaymentData> paymentsList)
	{
		return paymentsList.Select(x => x.Amount).Sum();
	}
}
