/*
 * One invoice as the invoice screens use it: its IDs, company, date, completion, selection and
 * printing state, farm rows and disposal.
 */
using System.Collections.ObjectModel;

namespace DalbeZo.Views.Invoices.DataRows;

public interface IInvoice_Invoice_ViewModel
{
    Guid InvoiceID { get; set; }
    Guid CompanyID { get; set; }
    string CompanyName { get; set; }
    DateTime Date { get; set; }
    bool Completed { get; set; }
    bool? IsSelected { get; set; }
    bool IsPrinting { get; set; }
    bool HasInactiveAdditionalFarmServiceCharges { get; }
    ObservableCollection<Invoice_FarmRow_ViewModel> Farms { get; set; }
    void Dispose();
}
