/*
 * Registers the weather data calculator as one shared singleton that callers resolve through its
 * calculator interface.
 */
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.QualeVex.WeatherDetails.Calculator;

public static class ServiceExtensions
{
    public static void AddWeatherDataCalculator(this IServiceCollection services)
    {
        services.AddSingleton<IWeatherDataCalculator, WeatherDataCalculator>();
    }
}
