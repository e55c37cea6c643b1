using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The invoice content is kept as JSON, along with its date in ticks and its season.
    /// </summary>
    public interface ICompanyInvoice
    {
        Guid CompanyInvoiceID { get; set; }

        Guid CompanyID { get; set; }

        Guid GrowerID { get; set; }

        string InvoiceJson { get; set; }

        long InvoiceDateTicks { get; set; }

        /// <summary>
        /// This is read-only because it is computed from the stored invoice.
        /// </summary>
        string InvoiceDescription { get; } // no setter because this is calculcated from the invoice in the database.

        /// <summary>
        /// This marks whether the invoice has been released.
        /// </summary>
        bool Released { get; set; }

        string InvoiceType { get; set; }

        string Season { get; set; }

        bool ExistsInDatabase { get; set; }
    }
}
