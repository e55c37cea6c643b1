/*
 * Wraps one invoice company block as the root of a Beldavio invoice, keeping the company together
 * with country and status text and turning its subtotal into the display total.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The root InvoiceDocument Class
    /// </summary>
    public class BeldavioInvoiceDocument : IInvoiceDocument
    {
        public string InvoiceTotal { get; set; }
        public InvoiceReportCompany Company { get; set; }
        public string Country { get; set; }
        public string StatusText { get; set; }

        /// <summary>
        /// Constructor to build the Invoice Document
        /// </summary>
        public BeldavioInvoiceDocument(InvoiceReportCompany company, string country, string statusText)
        {
            // N2 formats with two decimals and group separators in the current culture, e.g.
            // 1234.5 gives "1,234.50" under en-US; a null company throws here.
            this.InvoiceTotal = company.CompanySubTotal.ToString("N2");
            this.Company = company;
            this.Country = country;
            this.StatusText = statusText;
        }
    }
}
