/*
 * Registers the report assembly's services with dependency injection through Scrutor assembly
 * scanning. Four scans cover the assembly holding CropRecordsCoreReportsAssemblyMarker, and each
 * picks the classes carrying one marker attribute. The attribute sets the lifetime, singleton or
 * transient, and whether the class is registered as itself or under each interface it implements.
 */
using Scrutor;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL;

public static partial class ServiceProviderCropRecordsCore
{
    /// <summary>
    /// Extension on IServiceCollection; call it while configuring services, before the provider is
    /// built. A class carrying more than one of the attributes is registered by each matching scan.
    /// </summary>
    public static void RegisterDIForCropRecordsCoreReports(this IServiceCollection serviceCollection)
    {
        // Register services that were created as Singletons.
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreReportsAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDISingleton>())
                .AsSelf()
                .WithSingletonLifetime()
        );
        // Registers under implemented interfaces only, so consumers resolve these by interface and
        // not by the concrete type.
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreReportsAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDISingletonAsInterfaces>())
                .AsImplementedInterfaces()
                .WithSingletonLifetime()
        );

        // Register services that were created as Transients.
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreReportsAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDITransient>())
                .AsSelf()
                .WithTransientLifetime()
        );
        // Same interface-only registration, but each resolution creates a new instance.
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreReportsAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDITransientAsInterfaces>())
                .AsImplementedInterfaces()
                .WithTransientLifetime()
        );
    }
}
