/*
 * Contract for moving partner invoices between DTOs and view models: it builds view models from
 * PartnerInvoiceDTO values, each wired to a given InvoiceCommandMediator, and packs view models
 * back into one UpdatePartnerInvoicesDTO.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.ServerConnection;
using System.Collections.Generic;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public interface IPartnerInvoiceCreator
{
    List<IInvoice_Invoice_ViewModel> MakeViewModels(IEnumerable<PartnerInvoiceDTO> partnerInvoiceDto,
        InvoiceCommandMediator commandMediator);
    IInvoice_Invoice_ViewModel MakeViewModel(PartnerInvoiceDTO partnerInvoiceDto,
        InvoiceCommandMediator commandMediator);
    UpdatePartnerInvoicesDTO MakeUpdatedPartnerInvoiceDTOs(IEnumerable<IInvoice_Invoice_ViewModel> viewModels);
}
