/*
 * A farm's row on an invoice: its name, GPS acres, annual and new SWAT map acres, farm charge rows
 * and field rows.
 */
using System.Collections.ObjectModel;

namespace DalbeZo.Views.Invoices.DataRows;

public interface IInvoiceFarmRowViewModel
{
    string FarmName { get; set; }
    double AcresGPS { get; set; }
    double TotalAnnualSwatMapAcres { get; set; }
    double TotalNewSwatMapAcres { get; set; }
    ObservableCollection<Invoice_FarmChargeRow_ViewModel> ChargePayments { get; set; }
    ObservableCollection<Invoice_FieldRow_ViewModel> Fields { get; set; }
}
