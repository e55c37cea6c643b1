/*
 * One farm's section of an invoice: its GPS acreage and unit, two acre totals, farm-level charge
 * payments, per-field DTOs and active farm services.
 */
using CropRecordsPCL.Models.Invoices;

namespace CropRecordsPCL.ServerConnection;

public class InvoiceFarmDTO {
    public Guid InvoiceFarmID { get; set; } = Guid.Empty;
    public Guid InvoiceID { get; set; } = Guid.Empty;
    public Guid FarmID { get; set; } = Guid.Empty;
    public string FarmName { get; set; } = string.Empty;
    public double AcresGPS { get; set; }
    public string AcresUnit { get; set; } = string.Empty;
    public double TotalAnnualSwatMapAcres { get; set; }
    public double TotalNewSwatMapAcres { get; set; }
    public List<InvoiceFarmChargePaymentDTO> ChargePayments { get; set; } = new List<InvoiceFarmChargePaymentDTO>();
    public List<InvoiceFieldDTO> Fields { get; set; } = new List<InvoiceFieldDTO>();
    /// <summary>
    /// This list has no initializer, unlike the other lists here, so it is null unless assigned.
    /// </summary>
    public List<AdditionalFarmServiceDto> ActiveFarmServices { get; set; }
}
