/*
 * Empty request; no filter fields are sent when these price lists are fetched.
 */
namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetBeldavioPriceListsRequestDTO
    {
    }
}
