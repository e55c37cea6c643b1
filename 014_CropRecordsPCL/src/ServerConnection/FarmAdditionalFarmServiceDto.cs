/*
 * Stored per-company, per-crop-year enabled state of one additional service, with a contact id and
 * a tick-count timestamp.
 */
namespace CropRecordsPCL.ServerConnection;

public class FarmAdditionalFarmServiceDto
{
    public Guid FarmAdditionalFarmServiceId { get; set; }
    public Guid AdditionalFarmServiceId { get; set; }
    public Guid CompanyId { get; set; }
    public int CropYear { get; set; }
    public bool Enabled { get; set; }
    public Guid ContactId { get; set; }
    public long TimestampTicks { get; set; }
}
