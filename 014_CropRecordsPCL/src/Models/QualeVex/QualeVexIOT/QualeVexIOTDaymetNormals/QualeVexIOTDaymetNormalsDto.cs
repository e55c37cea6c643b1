/*
 * Holds one day's normals for a field: precipitation, potential evapotranspiration, and high and
 * low temperature, keyed by its own id and a day number.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDaymetNormals;

public class QualeVexIOTDaymetNormalsDto : IQualeVexIOTDaymetNormalsProperties
{
    public Guid QualeVexIOTDaymetNormalId { get; set; }
    public Guid FieldId { get; set; }
    public int Day { get; set; }
    public double Precipitation { get; set; }
    public double PotentialEvapotranspiration { get; set; }
    public double TemperatureHigh { get; set; }
    public double TemperatureLow { get; set; }
}
