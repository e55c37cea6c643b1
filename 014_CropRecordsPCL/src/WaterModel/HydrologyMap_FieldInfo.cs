/*
 * Holds the per-field context that the hydrology map steps share: farm and field records,
 * hydrology and planting settings, the file-sync adapter, location values and the weather
 * provider.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.WaterModel
{
	public class HydrologyMap_FieldInfo
	{
		public IFarm Farm { get; set; }
		public IField Field { get; set; }
		public IFarmFieldSetting FarmFieldSetting { get; set; }
		public IFieldHydrology FieldHydrology { get; set; }
		public ICropPlanting CropPlanting { get; set; }
		public ICropPlantingHydrology CropPlantingHydrology { get; set; }
		public CropRecordsPCL.Models.FileSync.FileSyncTopicAdapter GKFieldTopicAdapter { get; set; }



		/// <summary>
		/// Left as NaN until set; the weather loader passes it to the shortwave radiation
		/// calculation.
		/// </summary>
		public double AltitudeInMeters { get; set; } = double.NaN;
		public int WeatherStationSwatZone { get; set; } = 5;
		public int UtmZone { get; set; }
		public IHourlyWeather_Provider HourlyWeatherProvider { get; set; }
		public HydrologyMaps_Generator_FieldMaps HydrologyMapsGeneratorFieldMaps { get; set; }
		
		public FieldSoilPropertiesTable FieldSoilPropertiesTable { get; set; }
	}
}
