/*
 * Holds the inputs for one additional invoice charge, with identifiers set through the primary
 * constructor and Amount, Description and CostType starting at zero, empty and the Single cost
 * type until assigned later.
 */
namespace DalbeZo.Views.Invoices.ChargePayments;

using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using System;

public class AdditionalChargeRequest(ChargeRequestType chargeRequestType, bool isBeldavio, Guid invoiceId, Guid chargeOwnerId, Guid companyId, Guid contactId, Guid farmId = default, Guid fieldId = default) : IAdditionalChargeRequest
{
    public bool IsBeldavio { get; set; } = isBeldavio;
    public ChargeRequestType ChargeRequestType { get; set; } = chargeRequestType;
    public double Amount { get; set; }
    public string Description { get; set; } = string.Empty;
    public Guid InvoiceId { get; set; } = invoiceId;
    public Guid ChargeOwnerId { get; set; } = chargeOwnerId;
    public Guid CompanyId { get; set; } = companyId;
    /// <summary>
    /// Stays Guid.Empty when the caller passes no farm; FieldId below defaults the same way.
    /// </summary>
    public Guid FarmID { get; set; } = farmId;
    public Guid FieldId { get; set; } = fieldId;
    public Guid ContactId { get; set; } = contactId;
    public string CostType { get; set; } = CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes.InvoiceCostTypes.Single;
}
