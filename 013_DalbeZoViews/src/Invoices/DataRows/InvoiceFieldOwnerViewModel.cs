/*
 * Plain holder pairing an owner name with a percentage for display.
 */
namespace DalbeZo.Views.Invoices.DataRows;

public class InvoiceFieldOwnerViewModel
{
    public string OwnerName { get; set; }
    public double Percentage { get; set; }
}
