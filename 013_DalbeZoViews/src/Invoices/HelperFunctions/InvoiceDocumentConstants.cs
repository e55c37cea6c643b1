/*
 * Shared constants for invoice documents: a field owner default and the full ownership percentage.
 */
namespace DalbeZo.Views.Invoices.HelperFunctions;

public static class InvoiceDocumentConstants
{
    public const string EmptyFieldOwner = "";
    public const double FullOwnershipPercentage = 100.0;
}
