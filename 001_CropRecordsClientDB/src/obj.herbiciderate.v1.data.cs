/*
 * Handles received "herbiciderate" revisions through dependency injection. The constructor keeps
 * the IServiceProvider, and each ProcessRevision call resolves the V1 factory instance from it and
 * forwards the revision, device user and FastUpdates list.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("herbiciderate")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_HerbicideRate_V1_Factory1 : IObj_Factory
    {
        IServiceProvider serviceProvider;
        public Obj_HerbicideRate_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // The factory is resolved on every call rather than at construction, so
            // GetRequiredService throws here if it is not registered.
            return serviceProvider.GetRequiredService<Obj_HerbicideRate_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
