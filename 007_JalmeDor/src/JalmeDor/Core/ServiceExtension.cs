/*
 * Registers the client login stack as singletons: a token cache, the launcher from the args, a
 * token provider built from the server's config, and a login that wraps the provider. The first
 * IJalmeDorLogin request builds the provider, which in turn resolves the cache.
 */
using JaldaRen.JalmeDorLogins;
using CropRecordsPCL;
using CropRecordsPCL.Login;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using JalmeDor.Core.Login;

namespace JalmeDor.Core;

public static class ServiceExtension
{
    public static IServiceCollection AddJalmeDorSimpleClientAuth(this IServiceCollection services, JalmeDorLoginArgs args)
    {
        services.AddSingleton<MELLAREXTokenCache, SRTokenCache_None>();

        services.AddSingleton<IJalmeDorLoginLauncher>(_ => args.JalmeDorLoginLauncher);

        services.AddSingleton<IJalmeDorTokenProvider>(provider =>
        {
            // The config lookup runs at first resolution, so an unknown server name throws then
            // and not at registration.
            var config = JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig(args.ServerName);
            var jalmeDorLoginServerConnection = new JalmeDorLoginServerConnection(config);
            var tokenCache = provider.GetRequiredService<MELLAREXTokenCache>();
            return new JalmeDorTokenProvider(jalmeDorLoginServerConnection, config, tokenCache);
        });

        services.AddSingleton<IJalmeDorLogin>(serviceProvider =>
        {
            var authService = serviceProvider.GetRequiredService<IJalmeDorTokenProvider>();
            var logger = serviceProvider.GetRequiredService<ILogger<JalmeDorLogin>>();

            return new JalmeDorLogin(args, authService, logger);
        });

        return services;
    }

}
