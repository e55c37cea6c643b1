/*
 * Extends the company repository with invoice queries that return lists of partner invoices or of
 * the second invoice type. Each kind can be fetched by company, paged with search parameters, or
 * counted by search string.
 */
using CropRecordsPCL.Models.Invoices;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface ICompanyWithInvoicingRepository : ICompanyRepository
    {
        List<IPartnerInvoice> GetAllPartnerCompanyInvoices(Guid companyId);
        List<IBeldavioInvoice> GetBeldavioCompanyInvoices(Guid companyID);
        /// <summary>
        /// Unlike the Guid overload above, this parameterless overload applies no company filter.
        /// </summary>
        List<IBeldavioInvoice> GetBeldavioCompanyInvoices();
        List<IBeldavioInvoice> GetBeldavioInvoicesPaginated(InvoiceSearchParameters invoiceSearchParameters);
        List<IPartnerInvoice> GetPartnerInvoicesPaginated(Guid payableToCompanyId, InvoiceSearchParameters invoiceSearchParameters);
        /// <summary>
        /// The counts take only a search string, not the full InvoiceSearchParameters that the
        /// paged queries take.
        /// </summary>
        int GetBeldavioInvoiceCount(string companySearchString);
        int GetPartnerInvoiceCount(Guid payableToCompanyId, string partnerSearchString);
    }
}
