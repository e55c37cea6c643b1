using System.Reflection;
using CropRecordsPCL.TelveVex.Data.Attribute;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.TelveVex;
/// <summary>
/// Registers every class in this assembly marked with TelveVexService, using the lifetime given on
/// the attribute.
/// </summary>
public static class ServiceExtension
{
    public static IServiceCollection AddTelveVexServices(this IServiceCollection services)
    {
        // This scans only the executing assembly, so services marked in other assemblies are never
        // registered.
        var taggedTypes = Assembly.GetExecutingAssembly().GetTypes()
            .Where(t => t.IsClass && t.GetCustomAttributes<TelveVexService>().Any());

        foreach (var type in taggedTypes)
        {
            // If the attribute appears more than once, only the first lifetime is used.
            var attr = type.GetCustomAttributes<TelveVexService>().First();
            // Only interfaces that carry TelveVexServiceInterface get an alias. Other interfaces
            // the class implements stay unregistered.
            var interfaceTypes = type.GetInterfaces()
                .Where(i => i.GetCustomAttributes<TelveVexServiceInterface>().Any());

            services.RegisterInternalService(type, attr.Lifetime, interfaceTypes);
        }

        return services;
    }

    /// <summary>
    /// Helper method to register a service with optional service behaviors.
    /// </summary>
    /// <param name="services">The service collection to register the service with.</param>
    /// <param name="classType">The core service type.</param>
    /// <param name="lifetime">The lifetime of the service.</param>
    /// <param name="interfaceTypes">Interfaces that resolve to the core service.</param>
    private static void RegisterInternalService(this IServiceCollection services, Type classType,
        ServiceLifetime lifetime, IEnumerable<Type> interfaceTypes = null)
    {
        // Each interface resolves through the concrete registration, so a singleton or scoped
        // class gives the same instance whether it is asked for by class or by interface. For
        // transient classes, each resolve makes a new instance.
        switch (lifetime)
        {
            case ServiceLifetime.Singleton:
                services.AddSingleton(classType);
                if (interfaceTypes != null)
                {
                    foreach (var interfaceType in interfaceTypes)
                    {
                        services.AddSingleton(interfaceType, provider => provider.GetService(classType));
                    }
                }

                break;
            case ServiceLifetime.Scoped:
                services.AddScoped(classType);
                if (interfaceTypes != null)
                {
                    foreach (var interfaceType in interfaceTypes)
                    {
                        services.AddScoped(interfaceType, provider => provider.GetService(classType));
                    }
                }

                break;
            case ServiceLifetime.Transient:
                services.AddTransient(classType);
                if (interfaceTypes != null)
                {
                    foreach (var interfaceType in interfaceTypes)
                    {
                        services.AddTransient(interfaceType, provider => provider.GetService(classType));
                    }
                }

                break;
            default:
                // Covers cast values that are not defined members of ServiceLifetime.
                throw new NotImplementedException($"Unknown service lifetime for {classType.FullName}: {lifetime}");
        }
    }
}
