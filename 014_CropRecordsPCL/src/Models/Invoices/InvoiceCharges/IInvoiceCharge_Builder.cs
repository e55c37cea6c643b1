/*
 * Members every charge builder shares: the charge owner, the farm and partner companies, the
 * price-list charges in effect at a tick value, and a first-time check for a given charge.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges
{
    public interface IInvoiceCharge_Builder
    {
        IInvoiceChargeOwner ChargeOwner { get; } // Customers
        ICompany FarmCompany { get; } // Farm
        ICompany PartnerCompany { get; } // Retailer
        List<IInvoiceChargeBuilderChargeDetails> PriceListChargesForTicks(long ticks);
        bool IsFirstTimeCharge(IInvoiceCharge charge);
    }
}
