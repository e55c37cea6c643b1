/*
 * Fetches a company's field work orders for one season: the company ID and season go into the
 * request, SimpleServerRequest carries it, and the method returns the result, or null when the
 * call's Success is false.
 */
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyFieldWorkOrdersRequest
{
    public static async Task<GetCompanyFieldWorkOrdersResultDTO> GetCompanyFieldWorkOrders(this MELLAREXServerConnection serverConnection, Guid companyID, string season)
    {
        var request = new GetCompanyFieldWorkOrdersRequestDTO
        {
            CompanyID = companyID,
            Season = season
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyFieldWorkOrdersRequestDTO, GetCompanyFieldWorkOrdersResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyFieldWorkOrdersRequestDTO
{
    public Guid CompanyID { get; set; }
    /// <summary>
    /// Has no default, so it stays null if never set, and a null season passed to
    /// GetCompanyFieldWorkOrders is sent as null.
    /// </summary>
    public string Season { get; set; }
}

public class GetCompanyFieldWorkOrdersResultDTO
{
    public List<FieldWorkOrderDto> FieldWorkOrders { get; set; } = new List<FieldWorkOrderDto>();
}
