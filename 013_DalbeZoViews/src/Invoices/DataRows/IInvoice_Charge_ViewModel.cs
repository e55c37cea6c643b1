/*
 * Shared shape of an invoice charge row, implemented by Invoice_ChargeRow_ViewModel and
 * Invoice_FarmChargeRow_ViewModel, so pricing, selection and payment data read the same way from
 * either; Dispose lets holders release a row through it.
 */
namespace DalbeZo.Views.Invoices.DataRows;

public interface IInvoice_Charge_ViewModel
{
    Guid InvoiceChargePaymentID { get; set; }
    Guid InvoiceChargeID { get; set; }
    bool IsSelected { get; set; }
    string ChargeTypeName { get; set; }
    string ChargeTypeIdentifier { get; set; }
    string ChargeScheduleName { get; set; }
    string ChargeCostTypeName { get; set; }
    string ChargeCostTypeIdentifier { get; set; }
    double ChargeAcres { get; set; }
    string ChargeAcresUnit { get; set; }
    string ChargeDescription { get; set; }
    double ChargeCost { get; set; }
    int ChargeQuantity { get; set; }
    double Amount { get; set; }
    double MinimumCharge { get; set; }
    double CalculatedCost { get; set; }
    DateTime PaymentDate { get; set; }
    void Dispose();
}
