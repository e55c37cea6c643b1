/*
 * Carries the IDs that the update-and-complete requests send, with one wrapper for Beldavio
 * invoices and one for partner invoices, both holding UpdatedInvoiceDTO entries.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class UpdateBeldavioInvoicesDTO
    {
        public List<UpdatedInvoiceDTO> UpdatedInvoices = new List<UpdatedInvoiceDTO>();
    }
    
    public class UpdatePartnerInvoicesDTO
    {
        public List<UpdatedInvoiceDTO> UpdatedInvoices = new List<UpdatedInvoiceDTO>();
    }

    public class UpdatedInvoiceDTO
    {
        /// <summary>
        /// The defaults start each list empty and InvoiceID at Guid.Empty, so a new entry holds no
        /// null lists.
        /// </summary>
        public Guid InvoiceID { get; set; } = Guid.Empty;
        public List<Guid> InvoiceFarmIDs { get; set; } = new List<Guid>();
        public List<Guid> InvoiceFieldIDs { get; set; } = new List<Guid>();
        public List<Guid> InvoiceChargePaymentIDs { get; set; } = new List<Guid>();
    }
}
