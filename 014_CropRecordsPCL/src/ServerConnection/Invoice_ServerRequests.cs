/*
 * Wraps each invoice call to the server as an extension method on MELLAREXServerConnection, so
 * callers write connection.GetInvoice_ByID(id) and the like. Each method copies its arguments into
 * a request DTO, sends it through SimpleServerRequest with the request and reply types as type
 * arguments, and unwraps the reply. The Get methods return null when the reply's Success is false.
 * The two BuildAndFetch methods return a new empty list DTO instead, and the update methods return
 * nothing. The class holds no fields, so calls share no state and need no set order.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Invoices;

namespace CropRecordsPCL.ServerConnection;
public static class Invoice_ServerRequests
{
    /// <summary>
    /// Sends the invoice ID and returns the partner single-invoice reply, or null when Success is
    /// false. GetPartnerInvoiceByInvoiceId returns the same reply type but goes through a different
    /// request DTO.
    /// </summary>
    public static async Task<Invoice_PartnerSingle_ResultDTO?> GetInvoice_ByID(this MELLAREXServerConnection srServerConnection, Guid invoiceID)
    {
        Invoice_GetByID_RequestDTO getRequest = new()
        {
            InvoiceID = invoiceID
        };
        // ConfigureAwait(false) lets the rest of the method resume off the caller's
        // synchronization context; nothing after the await needs that context, since it only reads
        // the reply.
        var result = await srServerConnection.SimpleServerRequest
            <Invoice_GetByID_RequestDTO, Invoice_PartnerSingle_ResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }
    /// <summary>
    /// Lists the invoices of one partner company. shouldReturnSummary defaults to false and is only
    /// forwarded in the request; its effect is not applied on this side.
    /// </summary>
    public static async Task<Invoice_PartnerList_ResultDTO?> GetPartnerInvoices_ByCompanyID(
        this MELLAREXServerConnection srServerConnection, Guid partnerCompanyId, bool shouldReturnSummary = false)
    {
        PartnerInvoices_GetByCompanyID_RequestDTO getRequest = new()
        {
            PartnerCompanyID = partnerCompanyId,
            ShouldReturnSummary = shouldReturnSummary
        };
        var result = await srServerConnection.SimpleServerRequest
            <PartnerInvoices_GetByCompanyID_RequestDTO, Invoice_PartnerList_ResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }

    /// <summary>
    /// Paged variant of the partner list: the search parameters object travels whole in the
    /// request, and payableToCompanyId fills the request's PartnerCompanyId. The ternary return
    /// behaves the same as the if/return null form of the other getters.
    /// </summary>
    public static async Task<PartnerInvoiceListPaginatedResultDTO?> GetPartnerInvoicesPaginatedAsync(
        this MELLAREXServerConnection srServerConnection, Guid payableToCompanyId, 
        InvoiceSearchParameters invoiceSearchParameters, bool shouldReturnSummary = false)
    {
        PartnerInvoiceGetAllPaginatedRequestDTO getRequest = new()
        {
            PartnerCompanyId = payableToCompanyId,
            ShouldReturnSummary = shouldReturnSummary,
            SearchParameters = invoiceSearchParameters
        };

        var result = await srServerConnection.SimpleServerRequest
            <PartnerInvoiceGetAllPaginatedRequestDTO, PartnerInvoiceListPaginatedResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }
    
    /// <summary>
    /// Lists Beldavio invoices for one company; unlike the partner list and
    /// GetBeldavioInvoices_GetAll, it sends no summary flag.
    /// </summary>
    public static async Task<Invoice_BeldavioList_ResultDTO?> GetBeldavioInvoices_ByCompanyID(
        this MELLAREXServerConnection srServerConnection, Guid companyID)
    {
        BeldavioInvoice_GetByCompanyID_RequestDTO getRequest = new()
        {
            CompanyID = companyID
        };
        var result = await srServerConnection.SimpleServerRequest
            <BeldavioInvoice_GetByCompanyID_RequestDTO, Invoice_BeldavioList_ResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }

    /// <summary>
    /// Requests Beldavio invoices with no company filter, sending only the summary flag.
    /// </summary>
    public static async Task<Invoice_BeldavioList_ResultDTO?> GetBeldavioInvoices_GetAll(this MELLAREXServerConnection srServerConnection, bool shouldReturnSummary = false)
    {
        BeldavioInvoice_GetAll_RequestDTO getRequest = new()
        {
            ShouldReturnSummary = shouldReturnSummary
        };
        var result = await srServerConnection.SimpleServerRequest
            <BeldavioInvoice_GetAll_RequestDTO, Invoice_BeldavioList_ResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }

    /// <summary>
    /// Paged Beldavio list, with the same shape as GetPartnerInvoicesPaginatedAsync but without a
    /// company ID.
    /// </summary>
    public static async Task<BeldavioInvoiceListPaginatedResultDTO?> GetBeldavioInvoicesPaginatedAsync(
        this MELLAREXServerConnection srServerConnection, InvoiceSearchParameters invoiceSearchParameters, bool shouldReturnSummary = false)
    {
        BeldavioInvoiceGetAllPaginatedRequestDTO getRequest = new()
        {
            ShouldReturnSummary = shouldReturnSummary,
            SearchParameters = invoiceSearchParameters
        };

        var result = await srServerConnection.SimpleServerRequest
            <BeldavioInvoiceGetAllPaginatedRequestDTO, BeldavioInvoiceListPaginatedResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }

    /// <summary>
    /// Fetches a single Beldavio invoice by its ID and returns null when Success is false.
    /// </summary>
    public static async Task<Invoice_BeldavioSingle_ResultDTO?> GetBeldavioInvoiceByInvoiceId(this MELLAREXServerConnection srServerConnection, Guid invoiceId)
    {
        BeldavioInvoice_GetByInvoiceID_RequestDTO getRequest = new()
        {
            InvoiceId = invoiceId
        };
        var result = await srServerConnection.SimpleServerRequest
            <BeldavioInvoice_GetByInvoiceID_RequestDTO, Invoice_BeldavioSingle_ResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }
    /// <summary>
    /// Returns the same reply type as GetInvoice_ByID, reached through
    /// PartnerInvoice_GetByInvoiceID_RequestDTO, with null on failure.
    /// </summary>
    public static async Task<Invoice_PartnerSingle_ResultDTO?> GetPartnerInvoiceByInvoiceId(this MELLAREXServerConnection srServerConnection, Guid invoiceId)
    {
        PartnerInvoice_GetByInvoiceID_RequestDTO getRequest = new()
        {
            InvoiceId = invoiceId
        };
        var result = await srServerConnection.SimpleServerRequest
            <PartnerInvoice_GetByInvoiceID_RequestDTO, Invoice_PartnerSingle_ResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }

    /// <summary>
    /// Asks the server to build and return incomplete Beldavio invoices, optionally for one
    /// partner. The return type is not nullable: a failed request yields a new empty
    /// Invoice_BeldavioList_ResultDTO, so callers can read the result without a null check.
    /// </summary>
    public static async Task<Invoice_BeldavioList_ResultDTO> BuildAndFetchIncompleteBeldavioInvoices(this MELLAREXServerConnection srServerConnection,
        Guid? partnerId = null, bool shouldReturnSummary=false)
    {
        BeldavioInvoices_BuildAndFetchIncompleteInvoices_RequestDTO requestDto = new()
        {
            ShouldReturnSummary = shouldReturnSummary
        };

        // When partnerId is null, PartnerCompanyID is never assigned and keeps whatever default
        // the request DTO gives it. For example, a call with no arguments sends only
        // ShouldReturnSummary = false.
        if (partnerId != null)
        {
            requestDto.PartnerCompanyID = partnerId.Value;
        }
        
        var result = await srServerConnection.SimpleServerRequest
            <BeldavioInvoices_BuildAndFetchIncompleteInvoices_RequestDTO, Invoice_BeldavioList_ResultDTO>(requestDto)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return new Invoice_BeldavioList_ResultDTO();
        }
        return result.Result;
    }

    /// <summary>
    /// Failure returns an empty DTO, not null, matching BuildAndFetchIncompleteBeldavioInvoices.
    /// </summary>
    public static async Task<Invoice_PartnerList_ResultDTO> BuildAndFetchIncompletePartnerInvoices(this MELLAREXServerConnection srServerConnection, Guid partnerId,
        Guid? farmCompanyId = null, bool shouldReturnSummary=false)
    {
        PartnerInvoices_BuildAndFetchIncompleteInvoices_RequestDTO requestDto = new()
        {
            PartnerId = partnerId,
            ShouldReturnSummary = shouldReturnSummary
        };

        // Follows the same optional pattern as the Beldavio builder: FarmCompanyID is set only
        // when farmCompanyId has a value, while partnerId is required here.
        if(farmCompanyId != null)
        {
            requestDto.FarmCompanyID = farmCompanyId.Value;
        }
        
        var result = await srServerConnection.SimpleServerRequest
            <PartnerInvoices_BuildAndFetchIncompleteInvoices_RequestDTO, Invoice_PartnerList_ResultDTO>(requestDto)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return new Invoice_PartnerList_ResultDTO();
        }
        return result.Result;
    }

    /// <summary>
    /// Sends the IDs collected in an UpdateBeldavioInvoicesDTO to be updated and completed. The
    /// reply is not returned, so callers get no outcome back from this method.
    /// </summary>
    public static async Task UpdateAndCompleteBeldavioInvoice(this MELLAREXServerConnection srServerConnection,
        UpdateBeldavioInvoicesDTO updatedBeldavioInvoiceDtos)
    {
        BeldavioInvoices_UpdateAndCompleteInvoices_RequestDTO requestDto = new()
        {
            UpdatedBeldavioInvoiceDtos = updatedBeldavioInvoiceDtos
        };
        
        // The reply goes to the discard; Invoice_Empty_Result is named because SimpleServerRequest
        // needs a reply type argument.
        _ = await srServerConnection.SimpleServerRequest
            <BeldavioInvoices_UpdateAndCompleteInvoices_RequestDTO, Invoice_Empty_Result>(requestDto);
    }
    /// <summary>
    /// Reply discarded as in UpdateAndCompleteBeldavioInvoice.
    /// </summary>
    public static async Task UpdateAndCompletePartnerInvoices(this MELLAREXServerConnection srServerConnection, UpdatePartnerInvoicesDTO updatedInvoiceDtos)
    {
        PartnerInvoices_UpdateAndCompleteInvoices_RequestDTO requestDto = new()
        {
            UpdatedPartnerInvoiceDtos = updatedInvoiceDtos
        };
        
        _ = await srServerConnection.SimpleServerRequest
            <PartnerInvoices_UpdateAndCompleteInvoices_RequestDTO, Invoice_Empty_Result>(requestDto);
    }

    /// <summary>
    /// Asks the server to update the farm and field names on one invoice, identified only by its
    /// ID. The typed reply is discarded, so nothing comes back to the caller.
    /// </summary>
    public static async Task UpdateInvoiceFarmAndFieldNames(this MELLAREXServerConnection srServerConnection, Guid invoiceId)
    {
        UpdateInvoiceFarmAndFieldNames_RequestDTO requestDto = new()
        {
            InvoiceId = invoiceId
        };

        _ = await srServerConnection.SimpleServerRequest
            <UpdateInvoiceFarmAndFieldNames_RequestDTO, UpdateInvoiceFarmAndFieldNames_ResultDTO>(requestDto);
    }

    /// <summary>
    /// Sets one partner invoice's ready-to-invoice flag. The reply type is OperationResult wrapping
    /// PartnerInvoiceUpdateResultDTO, and result.Result is returned without a Success branch, so
    /// any status the caller checks comes from that OperationResult itself.
    /// </summary>
    public static async Task<OperationResult<PartnerInvoiceUpdateResultDTO>> UpdatePartnerInvoice(this MELLAREXServerConnection srServerConnection, Guid invoiceId, bool IsReadyToInvoice)
    {
        PartnerInvoiceUpdateRequestDTO requestDto = new()
        {
            InvoiceId = invoiceId,
            IsReadyToInvoice = IsReadyToInvoice
        };
        var result = await srServerConnection.SimpleServerRequest
            <PartnerInvoiceUpdateRequestDTO,OperationResult<PartnerInvoiceUpdateResultDTO>>(requestDto)
            .ConfigureAwait(false);

        return result.Result;
    }
}
