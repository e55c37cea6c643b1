/*
 * The target charge ID and the acreage sent to override its acres.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class OverrideChargeAcresRequestDTO
    {
        public Guid InvoiceChargeId { get; set; }
        public double OverrideAcres { get; set; }
    }
}
