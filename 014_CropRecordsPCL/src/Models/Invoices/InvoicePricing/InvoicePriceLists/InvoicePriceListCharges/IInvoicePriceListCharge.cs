/*
 * One priced charge within a tier. Its type, schedule, cost type and optional date window each
 * appear as an ID plus an object. It also holds a description, cost, optional first-time cost,
 * minimum charge, and the tick range in which it is active.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeSchedules;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeWindow;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListCharges
{
    public interface IInvoicePriceListCharge
    {
        Guid InvoicePriceListChargeID { get; set; }
        Guid InvoicePriceListTierID { get; set; }
        Guid InvoicePriceListChargeTypeID { get; set; }
        IInvoicePriceListChargeType InvoicePriceListChargeType { get; set; }
        Guid AdditionalFarmServiceID { get; set; }
        Guid InvoicePriceListChargeScheduleID { get; set;  }
        IInvoicePriceListChargeSchedule InvoicePriceListChargeSchedule { get; set; }
        Guid InvoicePriceListChargeCostTypeID { get; set; }
        IInvoicePriceListChargeCostType InvoicePriceListChargeCostType { get; set; }
        /// <summary>
        /// Nullable, so a price-list charge may have no window; IInvoiceCharge holds the same
        /// nullable window ID.
        /// </summary>
        Guid? InvoicePriceListChargeWindowID { get; set; }
        IInvoicePriceListChargeWindow InvoicePriceListChargeWindow { get; set; }
        string Description { get; set; }
        double Cost { get; set; }
        /// <summary>
        /// Nullable, so a charge may lack a separate first-time price; IInvoiceCharge has the same
        /// nullable field beside IsFirstTimeCharge.
        /// </summary>
        double? FirstTimeCost { get; set; }
        double MinimumCharge { get; set; }
        long ActiveFromTicks { get; set; }
        /// <summary>
        /// Nullable, which leaves the end of the active range open when unset.
        /// </summary>
        long? ActiveUntilTicks { get; set; }
        void Save();
    }


}
