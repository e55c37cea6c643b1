/*
 * Lets a type expose its InvoiceCommandMediator through a get-only property.
 */
namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IInvoiceCommandMediatorNotifier
{
    public InvoiceCommandMediator _commandMediator { get; } 
}
