/*
 * Routes Microsoft logging to NLog, reading an optional appsettings.json from the current working
 * directory.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;


namespace CropRecordsPCL
{
    public static class ServiceProviderLoaderNLog
    {
        public static void AddNLogLogger(this IServiceCollection serviceCollection)
        {
            IConfigurationRoot config = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: false)
                .Build();

            serviceCollection.AddLogging(loggingBuilder =>
            {
                // Clearing first leaves NLog as the only provider, and the Trace minimum passes
                // every level on so that NLog's own rules do the filtering.
                loggingBuilder.ClearProviders();
                loggingBuilder.SetMinimumLevel(LogLevel.Trace);
                loggingBuilder.AddNLog(config);
            });
        }
    }
}
