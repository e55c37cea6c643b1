/*
 * Registers classes from this assembly into a Microsoft dependency-injection collection, using
 * Scrutor assembly scanning and choosing classes by marker attributes. Four separate scans each
 * pick the classes carrying one attribute. Each scan registers them either as their own concrete
 * type or under every interface they implement, with singleton or transient lifetime. The empty
 * marker class is only the type whose assembly the scans read.
 */
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;

namespace JalmeDor.Core.GIS.DependencyInjection;

public class CropRecordsCoreGISAssemblyMarker;

public static class ServiceProviderLoaderCropRecordsCoreGIS
{
    /// <summary>
    /// Extension method to call on the service collection before the provider is built. Each scan
    /// runs on its own, so a class bearing two of the attributes gets both registrations.
    /// </summary>
    public static void RegisterDIForCropRecordsGIS(this IServiceCollection serviceCollection)
    {
        // Register Singleton classes with attribute SRDISingleton
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreGISAssemblyMarker>()
                // pick up any class decorated with [SRDISingleton]
                .AddClasses(classes => classes.WithAttribute<SRDISingleton>())
                .AsSelf()
                .WithSingletonLifetime());

        // Register Singleton classes with attribute SRDISingletonAsInterfaces
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreGISAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDISingletonAsInterfaces>())
                .AsImplementedInterfaces()
                .WithSingletonLifetime());

        // Register Transient classes with attribute SRDITransient
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreGISAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDITransient>())
                .AsSelf()
                .WithTransientLifetime());

        // Register Transient classes with attribute SRDITransientAsInterfaces
        serviceCollection.Scan(scan =>
            scan.FromAssemblyOf<CropRecordsCoreGISAssemblyMarker>()
                .AddClasses(classes => classes.WithAttribute<SRDITransientAsInterfaces>())
                .AsImplementedInterfaces()
                .WithTransientLifetime());
    }
}
