/*
 * Builds soil test charges from one field work order, returned as a list that may be empty or hold
 * several.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSoilTestCharge
{
    public interface IInvoiceFieldWorkOrderSoilTestCharge_Builder : IInvoiceCharge_Builder
    {
        List<IInvoiceFieldWorkOrderSoilTestCharge> BuildCharges(IFieldWorkOrder fieldWorkOrder);
    }
}
