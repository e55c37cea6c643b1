/*
 * Wraps each price-list call to the server as an extension method on MELLAREXServerConnection.
 * Most methods come in Beldavio and partner versions: partner versions also send the owning
 * CompanyId, while the charge methods and GetPriceListEditorChargeTypes take no company at all.
 * Each method fills a request DTO, sends it through SimpleServerRequest, and returns the reply's
 * Result, or null when Success is false. Tiers and charges are attached to an existing price list
 * by passing that list's ID.
 */
using CropRecordsPCL.ServerConnection.PriceLists;
using CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists;

namespace CropRecordsPCL.ServerConnection;


public static class PriceListServerRequests
{
    /// <summary>
    /// Lists the price lists of one partner company, returning the same GetPriceListsResultDTO type
    /// as GetBeldavioPriceLists.
    /// </summary>
    public static async Task<GetPriceListsResultDTO?> GetPartnerPriceLists(
      this MELLAREXServerConnection srServerConnection, Guid companyId)
    {
        GetPartnerPriceListsRequestDTO getRequest = new()
        {
            CompanyId = companyId
        };

        var result = await srServerConnection.SimpleServerRequest
            <GetPartnerPriceListsRequestDTO, GetPriceListsResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }

    /// <summary>
    /// Fetches one partner price list; both the company ID and the list ID go into the request.
    /// </summary>
    public static async Task<GetPriceListResultDTO?> GetSinglePartnerPriceList(
      this MELLAREXServerConnection srServerConnection, Guid companyId, Guid priceListId)
    {
        GetSinglePartnerPriceListRequestDTO getRequest = new()
        {
            CompanyId = companyId,
            PriceListId = priceListId
        };

        var result = await srServerConnection.SimpleServerRequest
            <GetSinglePartnerPriceListRequestDTO, GetPriceListResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }
    /// <summary>
    /// The request carries no fields, so there is nothing to filter by on this side.
    /// </summary>
    public static async Task<GetPriceListsResultDTO?> GetBeldavioPriceLists(
     this MELLAREXServerConnection srServerConnection)
    {
        GetBeldavioPriceListsRequestDTO getRequest = new();

        var result = await srServerConnection.SimpleServerRequest
            <GetBeldavioPriceListsRequestDTO, GetPriceListsResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }
    /// <summary>
    /// Beldavio counterpart of GetSinglePartnerPriceList, keyed by the list ID alone and sharing
    /// its GetPriceListResultDTO reply.
    /// </summary>
    public static async Task<GetPriceListResultDTO?> GetSingleBeldavioPriceList(
      this MELLAREXServerConnection srServerConnection, Guid priceListId)
    {
        GetSingleBeldavioPriceListRequestDTO getRequest = new()
        {
            PriceListId = priceListId
        };

        var result = await srServerConnection.SimpleServerRequest
            <GetSingleBeldavioPriceListRequestDTO, GetPriceListResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }
    /// <summary>
    /// Creates a Beldavio price list; the name and acresUnit are forwarded as given, with no empty
    /// or null check here.
    /// </summary>
    public static async Task<AddPriceListResultDTO?> AddBeldavioPriceList(
     this MELLAREXServerConnection srServerConnection, string priceListName, string acresUnit)
    {
        AddBeldavioPriceListRequestDTO getRequest = new()
        {
            PriceListName = priceListName,
            AcresUnit = acresUnit
        };

        var result = await srServerConnection.SimpleServerRequest
            <AddBeldavioPriceListRequestDTO, AddPriceListResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }
    /// <summary>
    /// Partner counterpart of AddBeldavioPriceList, sending companyId alongside the same name and
    /// acres unit fields.
    /// </summary>
    public static async Task<AddPriceListResultDTO?> AddPartnerPriceList(
     this MELLAREXServerConnection srServerConnection, Guid companyId, string priceListName, string acresUnit)
    {
        AddPartnerPriceListRequestDTO getRequest = new()
        {
            CompanyId = companyId,
            PriceListName = priceListName,
            AcresUnit = acresUnit

        };

        var result = await srServerConnection.SimpleServerRequest
            <AddPartnerPriceListRequestDTO, AddPriceListResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }

    /// <summary>
    /// Renames a Beldavio price list. Only the ID and the name are sent; the acres unit is not part
    /// of this request.
    /// </summary>
    public static async Task<EditPriceListResultDTO?> EditBeldavioPriceList(
     this MELLAREXServerConnection srServerConnection, Guid invoicePriceListId, string priceListName)
    {
        EditBeldavioPriceListRequestDTO getRequest = new()
        {
            InvoicePriceListId = invoicePriceListId,
            PriceListName = priceListName,
        };

        var result = await srServerConnection.SimpleServerRequest
            <EditBeldavioPriceListRequestDTO, EditPriceListResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }


    /// <summary>
    /// Adds a named tier to a Beldavio price list. minimumAreaRequired is sent as a double, for
    /// example 40.0, with no range check here.
    /// </summary>
    public static async Task<AddPriceListTierResultDTO?> AddBeldavioPriceListTier(
     this MELLAREXServerConnection srServerConnection, Guid priceListId, string priceListTierName, double minimumAreaRequired)
    {
        AddBeldavioPriceListTierRequestDTO getRequest = new()
        {
            PriceListId = priceListId,
            PriceListTierName = priceListTierName,
            MinimumAreaRequired = minimumAreaRequired
        };

        var result = await srServerConnection.SimpleServerRequest
            <AddBeldavioPriceListTierRequestDTO, AddPriceListTierResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }
    /// <summary>
    /// Partner version of the tier add, with the same fields plus companyId.
    /// </summary>
    public static async Task<AddPriceListTierResultDTO?> AddPartnerPriceListTier(
     this MELLAREXServerConnection srServerConnection, Guid companyId, Guid priceListId, string priceListTierName, double minimumAreaRequired)
    {
        AddPartnerPriceListTierRequestDTO getRequest = new()
        {
            CompanyId = companyId,
            PriceListId = priceListId,
            PriceListTierName = priceListTierName,
            MinimumAreaRequired = minimumAreaRequired
        };

        var result = await srServerConnection.SimpleServerRequest
            <AddPartnerPriceListTierRequestDTO, AddPriceListTierResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }



    /// <summary>
    /// Fetches the charge types offered to the price-list editor; like GetBeldavioPriceLists, it
    /// sends an empty request.
    /// </summary>
    public static async Task<GetPriceListEditorChargeTypesResultDTO?> GetPriceListEditorChargeTypes(
      this MELLAREXServerConnection srServerConnection)
    {
        GetPriceListEditorChargeTypesRequestDTO getRequest = new();

        var result = await srServerConnection.SimpleServerRequest
            <GetPriceListEditorChargeTypesRequestDTO, GetPriceListEditorChargeTypesResultDTO>(getRequest)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }
        return result.Result;
    }

    /// <summary>
    /// Adds a charge to a price list: chargeDto goes in whole, and the list ID fills
    /// InvoicePriceListId. addToAllTiers is only forwarded as a flag; how tiers receive the charge
    /// is not worked out on this side.
    /// </summary>
    public static async Task<AddPriceListChargeResultDTO?> AddPriceListCharge(
     this MELLAREXServerConnection srServerConnection, InvoicePriceListChargeDTO chargeDto, Guid priceListId, bool addToAllTiers)
    {
        AddPriceListChargeRequestDTO getRequest = new()
        {
            ChargeDto = chargeDto,
            InvoicePriceListId = priceListId,
            AddToAllTiers = addToAllTiers
        };

        var result = await srServerConnection.SimpleServerRequest
            <AddPriceListChargeRequestDTO, AddPriceListChargeResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }

    /// <summary>
    /// Sends the changed chargeDto with its price list ID; unlike AddPriceListCharge, there is no
    /// tier flag.
    /// </summary>
    public static async Task<EditPriceListChargeResultDTO?> EditPriceListCharge(
     this MELLAREXServerConnection srServerConnection, InvoicePriceListChargeDTO chargeDto, Guid priceListId)
    {
        EditPriceListChargeRequestDTO getRequest = new()
        {
            ChargeDto = chargeDto,
            InvoicePriceListId = priceListId,
        };

        var result = await srServerConnection.SimpleServerRequest
            <EditPriceListChargeRequestDTO, EditPriceListChargeResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }


    /// <summary>
    /// Disables a charge by sending both the charge ID and the ID of the price list it sits on.
    /// </summary>
    public static async Task<DisablePriceListChargeResultDTO?> DisablePriceListCharge(
     this MELLAREXServerConnection srServerConnection, Guid priceListChargeId, Guid priceListId)
    {
        DisablePriceListChargeRequestDTO getRequest = new()
        {
            InvoicePriceListChargeId = priceListChargeId,
            InvoicePriceListId = priceListId
        };

        var result = await srServerConnection.SimpleServerRequest
            <DisablePriceListChargeRequestDTO, DisablePriceListChargeResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }

    /// <summary>
    /// Fetches the Beldavio price list set for a partner, with partnerCompanyId filling the
    /// request's CompanyId. SetBeldavioPriceListForPartner is the writing side.
    /// </summary>
    public static async Task<GetPriceListResultDTO?> GetBeldavioPriceListForPartner(
     this MELLAREXServerConnection srServerConnection, Guid partnerCompanyId)
    {
        GetBeldavioPriceListForPartnerRequestDTO getRequest = new()
        {
            CompanyId = partnerCompanyId
        };

        var result = await srServerConnection.SimpleServerRequest
            <GetBeldavioPriceListForPartnerRequestDTO, GetPriceListResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }
    public static async Task<SetBeldavioPriceListForPartnerResultDTO?> SetBeldavioPriceListForPartner(
      this MELLAREXServerConnection srServerConnection, Guid partnerCompanyId, Guid priceListId)
    {
        // Guid.Empty is refused before any request is made. Calling with priceListId = Guid.Empty
        // returns null at once, the same value a failed server call gives, so callers cannot tell
        // the two apart.
        if (priceListId == Guid.Empty)
        {
            return null;
        }
        SetBeldavioPriceListForPartnerRequestDTO getRequest = new()
        {
            CompanyId = partnerCompanyId,
            PriceListId = priceListId
        };

        var result = await srServerConnection.SimpleServerRequest
            <SetBeldavioPriceListForPartnerRequestDTO, SetBeldavioPriceListForPartnerResultDTO>(getRequest)
            .ConfigureAwait(false);

        return result.Success ? result.Result : null;
    }
}
