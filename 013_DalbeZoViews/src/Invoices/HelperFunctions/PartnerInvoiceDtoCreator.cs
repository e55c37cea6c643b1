/*
 * Builds partner invoice view models from server DTOs and turns edited view models back into one
 * update DTO. Each view model is constructed with the farm invoice creator, server connection and
 * command mediator, plus the DTO's farms and completed flag, and then has the remaining fields
 * copied onto it. The payable company name comes from a company repository lookup made for each
 * invoice. The outgoing conversion uses the inherited MakeSingleInvoiceDTO. A static helper makes
 * a blank DTO for a company summary.
 */
using System.Runtime.CompilerServices;
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.EditInvoice;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.Invoices.HelperFunctions
{
    /// <summary>
    /// make ViewModels and DTOs
    /// </summary>
    [SRDISingletonAndAsInterfaces]
    public class PartnerInvoiceDtoCreator : InvoiceDTOCreator, IPartnerInvoiceCreator
    {
        private readonly ICompanyRepositoryClient _companyRepositoryClient;
        private readonly IFarmInvoicesCreator _farmInvoicesCreator;
        private readonly MELLAREXServerConnection _serverConnection;

        public PartnerInvoiceDtoCreator(ICompanyRepositoryClient companyRepositoryClient, IFarmInvoicesCreator farmInvoicesCreator, MELLAREXServerConnection serverConnection)
        {
            _companyRepositoryClient = companyRepositoryClient;
            _farmInvoicesCreator = farmInvoicesCreator;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// ToList converts every DTO here, so the repository lookups run once rather than on each
        /// enumeration.
        /// </summary>
        public List<IInvoice_Invoice_ViewModel> MakeViewModels(IEnumerable<PartnerInvoiceDTO> partnerInvoiceDtos, InvoiceCommandMediator commandMediator)
        {
            return partnerInvoiceDtos
                .Select(partnerDto =>

                {
                    return MakeSinglePartnerInvoice(partnerDto, commandMediator);
                    
                })
                .ToList();
        }

        /// <summary>
        /// This is the single-DTO form of MakeViewModels, going through the same construction path.
        /// </summary>
        public IInvoice_Invoice_ViewModel MakeViewModel(PartnerInvoiceDTO partnerInvoiceDto, InvoiceCommandMediator commandMediator)
        {
            return MakeSinglePartnerInvoice(partnerInvoiceDto, commandMediator);
            }

        private IInvoice_Invoice_ViewModel MakeSinglePartnerInvoice(PartnerInvoiceDTO dataInvoice, InvoiceCommandMediator commandMediator)
        {
            // Date is rebuilt from raw ticks, so its Kind is Unspecified, and a null Consultant1
            // becomes an empty string. Ten DTOs lead to ten GetByID calls.
            return new Invoice_PartnerInvoice_ViewModel(_farmInvoicesCreator, dataInvoice.Farms, commandMediator, _serverConnection, dataInvoice.Completed)
            {
                InvoiceID = dataInvoice.InvoiceID,
                CompanyName = dataInvoice.CompanyName,
                CompanyID = dataInvoice.CompanyID,
                PayableCompanyName = _companyRepositoryClient.GetByID(dataInvoice.PayableToCompanyID).CompanyName,
                PayableToCompanyId = dataInvoice.PayableToCompanyID,
                Date = new DateTime(dataInvoice.DateTicks),
                Total = dataInvoice.Total,
                IsReadyToInvoice = dataInvoice.IsReadyToInvoice,
                Consultant1 = dataInvoice.Consultant1 ?? "",
            };
        }

        /// <summary>
        /// Each view model yields one entry in UpdatedInvoices, in the input order.
        /// </summary>
        public UpdatePartnerInvoicesDTO MakeUpdatedPartnerInvoiceDTOs(IEnumerable<IInvoice_Invoice_ViewModel> viewModels)
        {
            return new()
            {

                UpdatedInvoices = viewModels
                    .Select(MakeSingleInvoiceDTO)
                    .ToList(),
            };
        }

        #region static methods

        /// <summary>
        /// The result has only the company name and ID set, Guid.Empty as its invoice ID and an
        /// empty farm list, so other fields keep their defaults.
        /// </summary>
        public static PartnerInvoiceDTO MakePartnerInvoiceDTOFromSummary(CompanySummary companySummary)
        {
            return new PartnerInvoiceDTO
            {
                CompanyName = companySummary.CompanyName,
                CompanyID = companySummary.CompanyID,
                InvoiceID = Guid.Empty,
                Farms = new()
            };
        }

        #endregion
    }
}
