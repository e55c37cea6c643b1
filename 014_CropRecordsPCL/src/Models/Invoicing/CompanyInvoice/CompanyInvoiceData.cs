/*
 * Carries a company invoice's start time in ticks, grower name, farms and pricing; the farm list
 * and pricing object are non-null on a new instance.
 */
namespace CropRecordsPCL.Models.Invoicing.CompanyInvoice;
public class CompanyInvoiceData {
	public long       StartDateTicks { get; set; }
	public string     GrowerName     { get; set; }   = "";
	public List<CompanyInvoiceData_Farm>     Farms          { get; set; } = new();
	public CompanyInvoiceData_Pricing Pricing       { get; set; } = new();
}
