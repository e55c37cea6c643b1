/*
 * One priced charge line with its description, charge type, cost type and schedule, each given as
 * a Guid with a name and display name, plus an optional window, costs and an active period.
 */
using System;

namespace CropRecordsPCL.ServerConnection.PriceLists
{
	public interface IInvoicePriceListChargeDTO
	{
		Guid InvoicePriceListChargeId { get; set; }

		string Description { get; set; }

		Guid InvoicePriceListChargeTypeId { get; set; }

		string ChargeTypeName { get; set; }

		string ChargeTypeDisplayName { get; set; }

		Guid AdditionalFarmServiceID { get; set; }

		Guid InvoicePriceListChargeCostTypeId { get; set; }

		string CostTypeName { get; set; }

		string CostTypeDisplayName { get; set; }

		Guid InvoicePriceListChargeScheduleId { get; set; }

		string ScheduleName { get; set; }

		string ScheduleDisplayName { get; set; }

		Guid? InvoicePriceListChargeWindowId { get; set; }

		/// <summary>
		/// The window is stored as separate month and day integers for its start and end, with no
		/// year.
		/// </summary>
		Int32 StartMonth { get; set; }

		Int32 StartDay { get; set; }

		Int32 EndMonth { get; set; }

		Int32 EndDay { get; set; }

		double Cost { get; set; }

		double MinimumCharge { get; set; }

		double? FirstTimeCost { get; set; }

		/// <summary>
		/// The active period is given in ticks; ActiveUntilTicks is nullable while ActiveFromTicks
		/// is not.
		/// </summary>
		long ActiveFromTicks { get; set; }

		long? ActiveUntilTicks { get; set; }
	}
}
