/*
 * Adds this assembly's attribute-tagged classes to a service collection, using the marker type to
 * point the scan here.
 */
using Microsoft.Extensions.DependencyInjection;
using Scrutor;

namespace CropRecordsPCL
{
    public static partial class ServiceProviderCropRecordsCore
    {
        public static void RegisterDIForCropRecordsCore(this IServiceCollection serviceCollection)
        {
            serviceCollection.ScanAssemblyForSRDIAttributes<CropRecordsCoreAssemblyMarker>();
        }
    }
}
