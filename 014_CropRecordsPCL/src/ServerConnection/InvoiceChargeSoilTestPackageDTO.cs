/*
 * Records a soil test package name and depth count, both as strings, against an invoice charge ID.
 */
namespace CropRecordsPCL.ServerConnection;

public class InvoiceChargeSoilTestPackageDTO {
    public string SoilTestPackage { get; set; } = null!;
    public string NumberOfDepths { get; set; } = null!;
    public Guid InvoiceChargeId { get; set; }
}
