/*
 * Adds invoice operations to the company repository for two families, partner invoices and
 * Beldavio invoices. Each family has list, paginated, build-and-fetch, lookup by invoice ID and
 * add-charge calls. Most list calls are synchronous, while the paginated, build, by-ID and charge
 * calls return tasks. Every shouldReturnSummary flag defaults to false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Invoices;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// This adds invoice operations for partner companies and for the Beldavio side.
    /// </summary>
    public interface ICompanyRepositoryClient : ICompanyRepository
    {
        /// <summary>
        /// Synchronous list of partner invoices for one company.
        /// </summary>
        List<PartnerInvoiceDTO> GetAllPartnerInvoices(Guid companyId, bool shouldReturnSummary = false);

        /// <summary>
        /// Paginated form of the partner invoice list, keyed by the company the invoices are
        /// payable to and filtered by the search parameters.
        /// </summary>
        Task<PartnerInvoiceListPaginatedResultDTO> GetPartnerInvoicesPaginated(Guid payableToCompanyId,
                                     InvoiceSearchParameters invoiceSearchParameters,
                                     bool shouldReturnSummary = false);

        /// <summary>
        /// Builds the partner invoices for a partner and then returns them, asynchronously.
        /// </summary>
        Task<List<PartnerInvoiceDTO>> BuildAndFetchPartnerInvoices(Guid partnerId,
                                      bool shouldReturnSummary = false);

        /// <summary>
        /// The partner single-invoice build needs both the partner and the farm company.
        /// </summary>
        Task<PartnerInvoiceDTO> BuildAndFetchSinglePartnerInvoice(Guid partnerId,
                                                                  Guid farmCompanyId,
                                                                  bool shouldReturnSummary = false);

        /// <summary>
        /// Beldavio invoices for one company, without a summary flag.
        /// </summary>
        List<BeldavioInvoiceDTO> GetBeldavioInvoices(Guid companyID);

        /// <summary>
        /// Beldavio invoices across all companies.
        /// </summary>
        List<BeldavioInvoiceDTO> GetAllBeldavioInvoices(bool shouldReturnSummary = false);

        Task<BeldavioInvoiceListPaginatedResultDTO>
            GetBeldavioInvoicesPaginated(InvoiceSearchParameters invoiceSearchParameters,
                                             bool shouldReturnSummary = false);

        Task<List<BeldavioInvoiceDTO>> BuildAndFetchBeldavioInvoices(bool shouldReturnSummary = false);

        /// <summary>
        /// Unlike the partner version, the Beldavio single-invoice build takes only a partner ID.
        /// </summary>
        Task<BeldavioInvoiceDTO> BuildAndFetchSingleBeldavioInvoice(Guid partnerId,
                                                                            bool shouldReturnSummary = false);

        /// <summary>
        /// Returns the Beldavio charge and payment records for one company.
        /// </summary>
        List<BeldavioChargePaymentsDTO> GetBeldavioCharges(Guid companyID);

        /// <summary>
        /// Both by-ID lookups take an invoice ID and return a result DTO for their family.
        /// </summary>
        Task<Invoice_BeldavioSingle_ResultDTO> GetBeldavioInvoiceByInvoiceId(Guid invoiceId);

        Task<Invoice_PartnerSingle_ResultDTO> GetPartnerInvoiceByInvoiceId(Guid invoiceId);

        /// <summary>
        /// Both add-charge calls take the same IAdditionalChargeRequest and differ only in the
        /// family of result they return.
        /// </summary>
        Task<BeldavioChargePayment_AddCharge_ResultDTO>
            AddBeldavioAdditionalChargeToInvoice(IAdditionalChargeRequest chargeRequest);

        Task<PartnerChargePayment_AddCharge_ResultDTO>
            AddPartnerAdditionalChargeToInvoice(IAdditionalChargeRequest chargeRequest);

    }
}
