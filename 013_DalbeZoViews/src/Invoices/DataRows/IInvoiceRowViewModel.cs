/*
 * A marker interface for invoice row view models; it has no members.
 */
namespace DalbeZo.Views.Invoices.DataRows;

public interface IInvoiceRowViewModel
{
}
