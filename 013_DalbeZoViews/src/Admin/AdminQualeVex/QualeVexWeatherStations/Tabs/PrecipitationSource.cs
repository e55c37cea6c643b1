namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

/// <summary>
/// Where a station's rainfall comes from for a date range (the server names them "Gauge", "Station", "ERA5").
/// </summary>
public enum PrecipitationSource
{
    Gauge,
    NearestStation,
    ERA5
}
