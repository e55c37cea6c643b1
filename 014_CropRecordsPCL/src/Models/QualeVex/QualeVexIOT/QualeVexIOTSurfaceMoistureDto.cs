/*
 * A surface moisture input record: device, sequence, retrieval ticks, depth offset in centimetres
 * and optional rainfall.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSurfaceMoistureDto
{
    public Guid QualeVexIOTRecordId { get; set; }
    public string QualeVexIOTDeviceId { get; set; } = string.Empty;
    public int SequenceNumber { get; set; }
    public long RetrievedTicks { get; set; }
    public double DepthOffsetCm { get; set; }
    public double? Rainfall { get; set; }
}
