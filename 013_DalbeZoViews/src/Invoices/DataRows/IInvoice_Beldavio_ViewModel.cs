/*
 * An invoice that also carries the partner's country.
 */
namespace DalbeZo.Views.Invoices.DataRows;

public interface IInvoice_Beldavio_ViewModel : IInvoice_Invoice_ViewModel
{
    string PartnerCountry { get; set; }
}
