/*
 * Fills gaps in the HourlyWeatherCollection it is passed, since the method returns nothing.
 */
namespace CropRecordsPCL.WaterModel
{
	public interface IHourlyWeatherCollection_MissingDataInterpolator
	{
		public void FillInMissingWeatherData(HourlyWeatherCollection hourlyWeatherCollection);
	}
}
