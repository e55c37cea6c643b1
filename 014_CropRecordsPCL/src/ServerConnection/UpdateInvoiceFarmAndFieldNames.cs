/*
 * Request and empty result DTOs for a call that updates an invoice's farm and field names.
 */
namespace CropRecordsPCL.ServerConnection;

public class UpdateInvoiceFarmAndFieldNames_RequestDTO
{
    public Guid InvoiceId { get; set; }
}

public class UpdateInvoiceFarmAndFieldNames_ResultDTO
{
}
