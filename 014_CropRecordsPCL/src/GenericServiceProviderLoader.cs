using Microsoft.Extensions.DependencyInjection;
using Scrutor;

namespace CropRecordsPCL
{
    public static class GenericServiceProviderLoader
    {
        /// <summary>
        /// Registers every class in the marker's assembly that carries one of the SRDI attributes
        /// or SRRepo, each with the lifetime and service types that attribute names.
        /// </summary>
        public static void ScanAssemblyForSRDIAttributes<TAssemblyMarker>(this IServiceCollection serviceCollection)
        {
            serviceCollection.Scan(scan => scan
                .FromAssemblyOf<TAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDISingleton>())
                .AsSelf()
                .WithSingletonLifetime());

            // Classes with this attribute resolve only through their interfaces, not as their own
            // concrete type.
            serviceCollection.Scan(scan => scan
                .FromAssemblyOf<TAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDISingletonAsInterfaces>())
                .AsImplementedInterfaces()
                .WithSingletonLifetime());

            // Resolved as the class itself and through its interfaces, one shared instance.
            serviceCollection.Scan(scan => scan
                .FromAssemblyOf<TAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDISingletonAndAsInterfaces>())
                .AsSelfWithInterfaces()
                .WithSingletonLifetime());

            // Repositories resolve as themselves and through their interfaces.
            serviceCollection.Scan(scan => scan
                .FromAssemblyOf<TAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRRepo>())
                .AsSelfWithInterfaces()
                .WithSingletonLifetime());

            serviceCollection.Scan(scan => scan
                .FromAssemblyOf<TAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDITransient>())
                .AsSelf()
                .WithTransientLifetime());

            // A class marked with more than one of these attributes is registered once per
            // matching scan.
            serviceCollection.Scan(scan => scan
                .FromAssemblyOf<TAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDITransientAsInterfaces>())
                .AsImplementedInterfaces()
                .WithTransientLifetime());
        }

    }
}
