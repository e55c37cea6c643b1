/*
 * Request parameters for raw water content data: both dates default to DateTime.MinValue and
 * GraphWidth to 0 unless set.
 */
namespace CropRecordsPCL.ServerConnection.QualeVex.QualeVexIOTUndergroundWeatherStations.GetVolumetricWaterConentData;

public class QualeVexIOTGetRawVolumetricWaterRequestDTO
{
    public int SystemSerialNumber { get; set; }

    public DateTime StartDate { get; set; } = DateTime.MinValue;

    public DateTime EndDate { get; set; } = DateTime.MinValue;

    public double GraphWidth { get; set; }
}
