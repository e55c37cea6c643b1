using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace CropRecordsPCL
{
    /// <summary>
    /// Loggers (written through NLog) for code that is not itself built by dependency injection.
    /// </summary>
    public static class NLogILoggerFactory
    {
        static readonly Lazy<ServiceProvider> provider = new Lazy<ServiceProvider>(() =>
            new ServiceCollection().AddLogging(builder => builder.AddNLog()).BuildServiceProvider());

        public static IServiceProvider ServiceProvider()
        {
            return provider.Value;
        }

        public static ILogger<T> GetILogger<T>()
        {
            return provider.Value.GetRequiredService<ILogger<T>>();
        }
    }
}
