/*
 * Request to create a price list from a name and an area unit string.
 */
namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddBeldavioPriceListRequestDTO
    {
        public string PriceListName { get; set; }
        public string AcresUnit { get; set; }
    }
}
