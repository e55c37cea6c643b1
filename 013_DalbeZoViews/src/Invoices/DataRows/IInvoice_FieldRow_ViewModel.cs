/*
 * A field's row on an invoice: its charge rows and the soil test packages billed for it.
 */
using System.Collections.ObjectModel;

namespace DalbeZo.Views.Invoices.DataRows;

public interface IInvoice_FieldRow_ViewModel
{
    ObservableCollection<Invoice_ChargeRow_ViewModel> ChargePayments { get; set; }
    List<InvoiceFieldSoilTestPackage> SoilTestPackages { get; set; }
}
