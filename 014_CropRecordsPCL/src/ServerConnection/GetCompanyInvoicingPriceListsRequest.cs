/*
 * Fetches the invoicing price lists of one company: its ID is sent through SimpleServerRequest,
 * and the result is returned as is, or null when the call's Success is false. The result is a flat
 * set of double rates, grouped by the prefixes NewAcres, AnnualAcres, ScoutingAcres, NewAcresTech
 * and LorbeBexAcres, plus ExtraRx and two discount lists. This code does no arithmetic on any of
 * them.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyInvoicingPriceListsRequest
{
    public static async Task<GetCompanyInvoicingPriceListsResultDTO> GetCompanyInvoicingPriceLists(this MELLAREXServerConnection serverConnection, Guid companyID)
    {
        var request = new GetCompanyInvoicingPriceListsRequestDTO
        {
            CompanyID = companyID
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyInvoicingPriceListsRequestDTO, GetCompanyInvoicingPriceListsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyInvoicingPriceListsRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

/// <summary>
/// Every rate is a double with no initializer, so a rate that is never assigned reads as 0, the
/// same value as a real zero rate.
/// </summary>
public class GetCompanyInvoicingPriceListsResultDTO
{
    public bool Errors { get; set; }

    // Standard Invoicing Pricing
    public double NewAcres_FDC { get; set; }
    public double NewAcres_FertPlan { get; set; }
    public double NewAcres_FT1 { get; set; }
    public double NewAcres_FT2 { get; set; }
    public double NewAcres_GT { get; set; }
    public double NewAcres_Rx { get; set; }
    public double NewAcres_Sampling { get; set; }
    public double NewAcres_SoilTest { get; set; }
    public double NewAcres_TechFee { get; set; }
    public double NewAcres_ZoneCreate { get; set; }

    /// <summary>
    /// The AnnualAcres group has seven entries and has no FDC, GT or ZoneCreate entry, while the
    /// NewAcres group has ten.
    /// </summary>
    public double AnnualAcres_FertPlan { get; set; }
    public double AnnualAcres_FT1 { get; set; }
    public double AnnualAcres_FT2 { get; set; }
    public double AnnualAcres_Rx { get; set; }
    public double AnnualAcres_Sampling { get; set; }
    public double AnnualAcres_SoilTest { get; set; }
    public double AnnualAcres_TechFee { get; set; }

    /// <summary>
    /// Has just two scouting entries, Fall and Spring, with none of the suffixes the other groups
    /// use.
    /// </summary>
    public double ScoutingAcres_Fall { get; set; }
    public double ScoutingAcres_Spring { get; set; }

    // Volume Discounts and Lorbebex values
    public double NewAcresTech_FDC { get; set; }
    public double NewAcresTech_FertPlan { get; set; }
    public double NewAcresTech_FT1 { get; set; }
    public double NewAcresTech_FT2 { get; set; }
    public double NewAcresTech_GT { get; set; }
    public double NewAcresTech_Rx { get; set; }
    public double NewAcresTech_Sampling { get; set; }
    public double NewAcresTech_SoilTest { get; set; }
    public double NewAcresTech_TechFee { get; set; }
    public double NewAcresTech_ZoneCreate { get; set; }

    /// <summary>
    /// Spelled LorbeBex, and has the same ten suffixes as NewAcres and NewAcresTech.
    /// </summary>
    public double LorbeBexAcres_FDC { get; set; }
    public double LorbeBexAcres_FertPlan { get; set; }
    public double LorbeBexAcres_FT1 { get; set; }
    public double LorbeBexAcres_FT2 { get; set; }
    public double LorbeBexAcres_GT { get; set; }
    public double LorbeBexAcres_Rx { get; set; }
    public double LorbeBexAcres_Sampling { get; set; }
    public double LorbeBexAcres_SoilTest { get; set; }
    public double LorbeBexAcres_TechFee { get; set; }
    public double LorbeBexAcres_ZoneCreate { get; set; }

    /// <summary>
    /// Stands alone, outside any prefixed group.
    /// </summary>
    public double ExtraRx { get; set; }

    /// <summary>
    /// Two separate tiers that share one element type, one for volume pricing and one for lorbebex
    /// pricing. Both lists are empty when the server sends none.
    /// </summary>
    public List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1> VolumeDiscounts { get; set; } = new List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1>();
    public List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1> LorbeBexDiscounts { get; set; } = new List<ServerSync_GetCompanyInvoicingPriceListsResult_Discount_V1>();
}
