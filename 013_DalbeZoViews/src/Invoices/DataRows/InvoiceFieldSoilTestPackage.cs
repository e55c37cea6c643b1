/*
 * Holds one soil test package and its depth count for the invoice charge whose id it carries; the
 * constructor just copies all three values.
 */
namespace DalbeZo.Views.Invoices.DataRows;

public class InvoiceFieldSoilTestPackage
{
    public InvoiceFieldSoilTestPackage(Guid invoiceChargeId, string soilTestPackage, string soilTestNumberOfDepths)
    {
        InvoiceChargeId = invoiceChargeId;
        SoilTestPackage = soilTestPackage;
        SoilTestNumberOfDepths = soilTestNumberOfDepths;
    }

    public Guid InvoiceChargeId { get; set; }
    public string SoilTestPackage { get; set; }
    public string SoilTestNumberOfDepths { get; set; }
}
