/*
 * A zone list entry labelled by its number, so 3 gives "Zone 3".
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs
{
    public class SwatZoneItem
    {
        public int ZoneNumber { get; set; }
        public string ZoneName => $"Zone {ZoneNumber}";
    }
}
