/*
 * A soil temperature reading with its zone, depth, depth offset and date.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexWeatherDataSoilTemperatureDto
{
    public double SoilTemperature { get; set; }
    public int Zone { get; set; }
    public double Depth { get; set; }
    public double DepthOffset { get; set; }
    public DateTime Date { get; set; }
}
