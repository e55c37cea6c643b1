using System;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeSchedules
{
    /// <summary>
    /// The TypeName values for charge schedules. Saved rows are matched on these strings, so
    /// changing one separates it from existing data.
    /// </summary>
    public static class InvoiceChargeSchedules
    {
        public const string Now = "now"; // Common charge type used for workorder type charges.
        public const string Spring = "spring"; // Common charge type used for spring charge types that don't always occur.
        public const string Fall = "fall";// Common charge type used for fall charge types that don't always occur.
        public const string CropYear = "cropyear"; // Common charge type used for soil charges or app charges.
        /// <summary>
        /// Charged once for each annual acre record found.
        /// </summary>
        public const string AnnualAcres = "annualacres"; // Utilized for charging when an annual acre is found on the field. (Ex. spring 2024 year)
        public const string JuneNovember = "junenovember"; // Swat Maps Events occur during this time so this is their charge timing.
        public const string YPP = "ypp"; // Charges related to "Your Prescription Plan" occur during this time.
    }
    /// <summary>
    /// When a charge becomes due, named by one of the InvoiceChargeSchedules values.
    /// </summary>
    public interface IInvoicePriceListChargeSchedule
    {
        Guid InvoicePriceListChargeScheduleID { get; set; }
        string TypeName { get; set; } 
        string DisplayName { get; set; } 
        void ClearObject();
    }
}
