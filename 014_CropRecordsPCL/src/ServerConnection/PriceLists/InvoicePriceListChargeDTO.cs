/*
 * Describes one charge within a price list tier. It holds the tier and charge ids, the charge
 * type, cost type and schedule as an id plus names, a month-and-day window, the amounts, and an
 * active period stored as tick counts.
 */
using System;

namespace CropRecordsPCL.ServerConnection.PriceLists
{
    public class InvoicePriceListChargeDTO : IInvoicePriceListChargeDTO
    {
        public Guid InvoicePriceListTierId { get; set; }
        public Guid InvoicePriceListChargeId { get; set; }
        public string Description { get; set; }
        public Guid InvoicePriceListChargeTypeId { get; set; }
        public string ChargeTypeName { get; set; }
        public string ChargeTypeDisplayName { get; set; } // note, this is deprecated and has been replaced with "Description", but is kept in for version control since they exist in the same DTO
        public Guid AdditionalFarmServiceID { get; set; }
        public Guid InvoicePriceListChargeCostTypeId { get; set; }
        public string CostTypeName { get; set; }
        public string CostTypeDisplayName { get; set; }
        public Guid InvoicePriceListChargeScheduleId { get; set; }
        public string ScheduleName { get; set; }
        public string ScheduleDisplayName { get; set; }
        public Guid? InvoicePriceListChargeWindowId { get; set; }
        /// <summary>
        /// Window bounds are month and day integers with no year, for example StartMonth 3 and
        /// StartDay 1 through EndMonth 5 and EndDay 31.
        /// </summary>
        public int StartMonth { get; set; }
        public int StartDay { get; set; }
        public int EndMonth { get; set; }
        public int EndDay { get; set; }
        public double Cost { get; set; }
        public double MinimumCharge { get; set; }
        /// <summary>
        /// FirstTimeCost is nullable, unlike Cost and MinimumCharge, so a charge may carry no
        /// separate first-time amount.
        /// </summary>
        public double? FirstTimeCost { get; set; }
        /// <summary>
        /// The active period is stored as raw tick counts; the end is nullable, so a charge may
        /// carry only a start.
        /// </summary>
        public long ActiveFromTicks { get; set; }
        public long? ActiveUntilTicks { get; set; }
    }
}
