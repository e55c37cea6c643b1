/*
 * Sample DTO extended with a status history log. The copying constructor fills the base fields
 * through FromDto and then takes the sample's history; the parameterless constructor leaves an
 * empty log.
 */
namespace CropRecordsPCL.Models.SoilSamples;

public class SoilSampleWithHistoryDto : SoilSampleDto, IWithStatusHistoryLog
{
    public SoilSampleWithHistoryDto()
    {
    }

    public SoilSampleWithHistoryDto(ISoilSampleProperties sample)
    {
        this.FromDto(sample, true);
        StatusHistoryLog = sample.GetStatusHistory();
    }

    public StatusHistoryLog StatusHistoryLog { get; set; } = new StatusHistoryLog();
}
