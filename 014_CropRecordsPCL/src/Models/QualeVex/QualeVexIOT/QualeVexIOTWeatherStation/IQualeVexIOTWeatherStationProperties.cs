/*
 * A weather station keyed by an integer serial, with a display name, latitude and longitude.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public interface IQualeVexIOTWeatherStationProperties
{
    int QualeVexIOTWeatherStationSerialNumber { get; set; }
    string DisplayName { get; set; }
    double Latitude { get; set; }
    double Longitude { get; set; }
}
