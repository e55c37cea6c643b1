/*
 * Empty request; it carries no fields when asking for the editor's types.
 */
namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetPriceListEditorChargeTypesRequestDTO
    {
    }
}
