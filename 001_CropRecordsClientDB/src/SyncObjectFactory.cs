/*
 * Maps object names received in sync data to the factory types that handle them. The types are
 * found by scanning this assembly at construction, and a factory instance is resolved from the
 * service provider on request.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    public class SyncObjectFactory
    {
        IServiceProvider serviceProvider;
        readonly IDictionary<string, Type> objectfactories;


        public SyncObjectFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;

            // Every concrete IObj_Factory class needs exactly one
            // Attribute_SyncObjectName_Received, and the names must be unique, or Single or
            // ToDictionary throws here.
            objectfactories = System.Reflection.Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.Implements<IObj_Factory>())
            .ToDictionary(t => t.Attribute<Attribute_SyncObjectName_Received>().ObjectName, t => t);
        }


        internal IObj_Factory? GetObjectFactory(string objectname)
        {
            if( !this.objectfactories.TryGetValue(objectname, out Type? fType) )
            {
                // An unknown name yields null rather than an exception.
                return null;
            }

            object factory = this.serviceProvider.GetRequiredService(fType);
            return (IObj_Factory)factory;
        }
    }
}
