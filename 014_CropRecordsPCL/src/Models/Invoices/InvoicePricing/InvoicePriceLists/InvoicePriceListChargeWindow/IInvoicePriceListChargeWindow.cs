/*
 * Date window given by start and end month and day, with a check for whether a date falls inside
 * it.
 */
using System;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeWindow
{
    public interface IInvoicePriceListChargeWindow
    {
        Guid InvoicePriceListChargeWindowID { get; set; }
        int StartMonth { get; set; } //1 = January, 2 = Feburary, etc
        int StartDay { get; set; } 
        int EndMonth { get; set; }
        int EndDay { get; set; }
        void ClearObject();
        /// <summary>
        /// Only month and day are stored, so the same window recurs every year.
        /// </summary>
        bool DateTimeWithinWindow(DateTime dateTime);
    }
}
