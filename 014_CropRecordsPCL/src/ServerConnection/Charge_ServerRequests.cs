/*
 * Sends an acreage override for one invoice charge through SimpleServerRequest without
 * cancellation. The result is awaited but not returned, so callers learn only that the call
 * finished.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class Charge_ServerRequests
    {
        public static async Task OverrideChargeAcres(this MELLAREXServerConnection srServerConnection, Guid invoiceChargeId, double acres)
        {
            var request = new OverrideChargeAcresRequestDTO { InvoiceChargeId = invoiceChargeId, OverrideAcres = acres };
            await srServerConnection.SimpleServerRequest<OverrideChargeAcresRequestDTO, Invoice_Empty_Result>(request, CancellationToken.None).ConfigureAwait(false);
        }
    }
}
