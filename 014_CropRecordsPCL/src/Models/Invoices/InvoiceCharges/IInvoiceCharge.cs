using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeSchedules;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeWindow;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges
{
    /// <summary>
    /// One billed charge for a farm company and partner company, keeping its own copies of the
    /// price list charge fields so that later price list edits do not change it.
    /// </summary>
    public interface IInvoiceCharge
    {
        Guid InvoiceChargeID { get; set; }
        Guid FarmCompanyID { get; set; }
        Guid PartnerCompanyID { get; set; }
        IInvoiceChargeOwner ChargeOwner { get; set; }
        Guid InvoicePriceListChargeID { get; set; }
        Guid InvoicePriceListChargeTypeID { get; set; }
        IInvoicePriceListChargeType InvoicePriceListChargeType { get; set; }
        Guid InvoicePriceListChargeScheduleID { get; set; }
        IInvoicePriceListChargeSchedule InvoicePriceListChargeSchedule { get; set; }
        Guid InvoicePriceListChargeCostTypeID { get; set; }
        IInvoicePriceListChargeCostType InvoicePriceListChargeCostType { get; set; }
        /// <summary>
        /// Nullable because a price list charge need not have a charge window.
        /// </summary>
        Guid? InvoicePriceListChargeWindowID { get; set; }
        string InvoicePriceListAcresUnit { get; set; }
        IInvoicePriceListChargeWindow InvoicePriceListChargeWindow { get; set; }
        double AcresGPS { get; set; }
        double AcresNominal { get; set; }
        /// <summary>
        /// When this has a value it is meant to stand in for the GPS and nominal acres.
        /// </summary>
        double? AreaOverride { get; set; }
        double ChargeableAcres();
        string ChargeableAcresUnit();
        double DisplayFieldAcres();
        string DisplayFieldAcresUnit { get; }
        string AcresUnit { get; set; } // The unit the charge cost is based on. (acre, hectare)
        string Description { get; set; } // The name of the charge
        double Cost { get; set; } // The cost for the charge
        bool IsFirstTimeCharge { get; set; }
        double? FirstTimeCost { get; set; }

        /// <summary>
        /// Meant to pick FirstTimeCost when IsFirstTimeCharge is set and FirstTimeCost has a value,
        /// otherwise Cost.
        /// </summary>
        double CostToUse { get; }

        double MinimumCharge { get; set; } // The minimum charge for any charge
        int Quantity { get; set; } // How many of this charge was assessed
        /// <summary>
        /// Ticks are DateTime ticks, 100 ns units counted from year 1.
        /// </summary>
        long CreatedTicks { get; set; } // Ticks it was created at
        long ChargeableEventTicks { get; set; } // Ticks when the event is considered occurred (for example, biomass observations took place in the fall).
        bool Deleted { get; set; }
        /// <summary>
        /// The cost before MinimumCharge and Quantity are applied, as the cost type works it out.
        /// </summary>
        double CalculatedCost();
        double ChargeCost();
        double ChargeTotal();
        void Save();
    }
}
