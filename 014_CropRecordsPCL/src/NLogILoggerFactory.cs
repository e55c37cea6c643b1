using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL
{
    /// <summary>
    /// Loggers for code that is not built by the service provider: one shared provider that holds
    /// only the NLog logging, built on first use.
    /// </summary>
    public static class NLogILoggerFactory
    {
        private static readonly Lazy<IServiceProvider> _serviceProvider = new Lazy<IServiceProvider>(() =>
        {
            var serviceCollection = new ServiceCollection();
            serviceCollection.AddNLogLogger();
            return serviceCollection.BuildServiceProvider();
        });

        public static IServiceProvider ServiceProvider()
        {
            return _serviceProvider.Value;
        }

        public static ILogger<T> GetILogger<T>()
        {
            return ServiceProvider().GetRequiredService<ILogger<T>>();
        }
    }
}
