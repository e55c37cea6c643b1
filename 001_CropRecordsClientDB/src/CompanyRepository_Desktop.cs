/*
 * Serves company and invoice data to the desktop client by handing every call on to another
 * object. Company objects are built locally from the data context's UserDBInfo. Invoice lists,
 * single invoices and additional charges are requested through the stored server connection, using
 * Company_Manager, Invoice_ServerRequests or ChargePayment_ServerRequests. Both dependencies
 * arrive once through the constructor and are shared by all methods. No method caches results or
 * keeps other state, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models.Invoices;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class CompanyRepository_Desktop: ICompanyRepositoryClient, ICompanyRepository
    {
        /// <summary>
        /// Only its UserDBInfo is read, to construct Company objects; this class never queries or
        /// saves through the context itself.
        /// </summary>
        private CRDataContext _unitOfWork;
        /// <summary>
        /// Passed unchanged to every server-side helper call below.
        /// </summary>
        private MELLAREXServerConnection _srServerConnection;

        public CompanyRepository_Desktop(CRDataContext dataContext, MELLAREXServerConnection serverConnection)
        {
            _unitOfWork = dataContext;
            _srServerConnection = serverConnection;
        }

        /// <summary>
        /// Builds a Company from UserDBInfo and the id without running any query here, so nothing
        /// in this class checks that the id exists.
        /// </summary>
        public ICompany GetByID(Guid id)
        {
            return new Company(_unitOfWork.UserDBInfo, id);
        }

        public ICompany CreateNew()
        {
            return new Company(_unitOfWork.UserDBInfo);
        }

        /// <summary>
        /// Runs synchronously, so the caller waits until the manager call returns the full list.
        /// </summary>
        public List<PartnerInvoiceDTO> GetAllPartnerInvoices(Guid partnerCompanyId, bool shouldReturnSummary = false)
        {
            return Company_Manager.GetAllPartnerInvoices(_srServerConnection, partnerCompanyId, shouldReturnSummary);
        }

        public async Task<PartnerInvoiceListPaginatedResultDTO> GetPartnerInvoicesPaginated(Guid payableToCompanyId, InvoiceSearchParameters invoiceSearchParameters, bool shouldReturnSummary = false)
        {
            // ConfigureAwait(false) means the rest of this method does not resume on the caller's
            // captured context; it only passes the result back.
            return await Company_Manager.GetPartnerInvoicesPaginated(_srServerConnection, payableToCompanyId, invoiceSearchParameters, shouldReturnSummary).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<List<PartnerInvoiceDTO>> BuildAndFetchPartnerInvoices(Guid partnerId, bool shouldReturnSummary = false)
        {
            // Passes farmCompanyId as null to the shared builder; the single-invoice variant below
            // fills it in. Only the PartnerInvoices list of the result is returned.
            return (await Invoice_ServerRequests.BuildAndFetchIncompletePartnerInvoices(_srServerConnection, partnerId, farmCompanyId: null, shouldReturnSummary)).PartnerInvoices;
        }

        public async Task<PartnerInvoiceDTO> BuildAndFetchSinglePartnerInvoice(Guid partnerId, Guid farmCompanyId, bool shouldReturnSummary = false)
        {
            // Same request as above but narrowed by farmCompanyId. FirstOrDefault yields null when
            // the returned list is empty, and any further entries are dropped.
            return (await Invoice_ServerRequests.BuildAndFetchIncompletePartnerInvoices(_srServerConnection, partnerId, farmCompanyId: farmCompanyId, shouldReturnSummary)).PartnerInvoices.FirstOrDefault();
        }

		public List<BeldavioInvoiceDTO> GetBeldavioInvoices(Guid companyID)
		{
			// Wraps the id in a Company before calling the manager, unlike the all-invoices
			// variant below, which needs only the server connection.
			return Company_Manager.GetBeldavioInvoices(new Company(_unitOfWork.UserDBInfo, companyID), _srServerConnection);
		}

        public List<BeldavioInvoiceDTO> GetAllBeldavioInvoices(bool shouldReturnSummary = false)
        {
            return Company_Manager.GetAllBeldavioInvoices(_srServerConnection, shouldReturnSummary);
        }

        public async Task<BeldavioInvoiceListPaginatedResultDTO> GetBeldavioInvoicesPaginated(InvoiceSearchParameters invoiceSearchParameters, bool shouldReturnSummary = false)
        {
            return await Company_Manager.GetBeldavioInvoicesPaginated(_srServerConnection, invoiceSearchParameters, shouldReturnSummary).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<List<BeldavioInvoiceDTO>> BuildAndFetchBeldavioInvoices(bool shouldReturnSummary = false)
        {
            // A null partnerId asks for the unfiltered set; the single variant below passes a real
            // id and keeps only the first entry.
            return (await Invoice_ServerRequests.BuildAndFetchIncompleteBeldavioInvoices(_srServerConnection, partnerId: null, shouldReturnSummary)).BeldavioInvoices;
        }

        public async Task<BeldavioInvoiceDTO> BuildAndFetchSingleBeldavioInvoice(Guid partnerId, bool shouldReturnSummary = false)
        {
            return (await Invoice_ServerRequests.BuildAndFetchIncompleteBeldavioInvoices(_srServerConnection, partnerId, shouldReturnSummary)).BeldavioInvoices.FirstOrDefault();
        }

        public List<BeldavioChargePaymentsDTO> GetBeldavioCharges(Guid companyID)
		{
			return Company_Manager.GetBeldavioCharges(new Company(_unitOfWork.UserDBInfo, companyID), _srServerConnection);
		}

        public async Task<Invoice_BeldavioSingle_ResultDTO> GetBeldavioInvoiceByInvoiceId(Guid invoiceId)
        {
            return await Invoice_ServerRequests.GetBeldavioInvoiceByInvoiceId(_srServerConnection, invoiceId).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<Invoice_PartnerSingle_ResultDTO> GetPartnerInvoiceByInvoiceId(Guid invoiceId)
        {
            return await Invoice_ServerRequests.GetPartnerInvoiceByInvoiceId(_srServerConnection, invoiceId).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<BeldavioChargePayment_AddCharge_ResultDTO> AddBeldavioAdditionalChargeToInvoice(IAdditionalChargeRequest chargeRequest)
        {
            // The charge request is forwarded as is; the two add-charge methods differ only in
            // which ChargePayment_ServerRequests call and result type they use.
            return await ChargePayment_ServerRequests.AddBeldavioAdditionalChargeToInvoice(_srServerConnection, chargeRequest).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<PartnerChargePayment_AddCharge_ResultDTO> AddPartnerAdditionalChargeToInvoice(IAdditionalChargeRequest chargeRequest)
        {
            return await ChargePayment_ServerRequests.AddPartnerAdditionalChargeToInvoice(_srServerConnection, chargeRequest).ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
