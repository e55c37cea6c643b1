/*
 * Describes a request for a manually added charge aimed at either a farm or one field. It carries
 * the amount, description, target invoice, company, contact and owner IDs, and a boolean flag.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges
{
    /// <summary>
    /// Tells whether the request targets the farm as a whole or a single field.
    /// </summary>
    public enum ChargeRequestType
    {
        FarmCharge,
        FieldCharge
    }
    public interface IAdditionalChargeRequest
    {
        bool IsBeldavio { get; set; }
        double Amount { get; set; }
        string Description { get; set; }
        Guid InvoiceId { get; set; }
        Guid ChargeOwnerId { get; set; } // FarmID
        Guid CompanyId { get; set; }
        Guid FarmID { get; set; } // entered independently from charge owner
        Guid FieldId { get; set; }
        Guid ContactId { get; set; }
        ChargeRequestType ChargeRequestType { get; set; }
        /// <summary>
        /// Held here as plain text, while the additional charge builders take a cost type object
        /// instead.
        /// </summary>
        string CostType { get; set; }

    }
}
