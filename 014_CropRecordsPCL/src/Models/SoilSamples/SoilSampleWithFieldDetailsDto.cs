/*
 * Pairs a sample and its status history with the names of its field and farm. The sample starts as
 * an empty instance, not null.
 */
namespace CropRecordsPCL.Models.SoilSamples;

public class SoilSampleWithFieldDetailsDto
{
    public SoilSampleWithHistoryDto SoilSample { get; set; } = new SoilSampleWithHistoryDto();

    public string FieldName { get; set; } = string.Empty;

    public string FarmName { get; set; } = string.Empty;
}
