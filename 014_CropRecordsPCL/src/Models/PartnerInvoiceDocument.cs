using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The root InvoiceDocument Class
    /// </summary>
    public class PartnerInvoiceDocument : IInvoiceDocument
    {
        public string InvoiceTotal { get; set; }
        public InvoiceReportFarm Farm { get; set; }
        public string FieldOwner { get; set; }
        public string StatusText { get; set; }

        /// <summary>
        /// Constructor to build the Invoice Document
        /// </summary>
        public PartnerInvoiceDocument(InvoiceReportFarm farm, string statusText)
        {
            // The total is formatted once as text with two decimals in the current culture.
            // FieldOwner is not set here and stays null.
            this.InvoiceTotal = farm.FarmTotal.ToString("N2");
            this.Farm = farm;
            this.StatusText = statusText;
        }
    }
}
