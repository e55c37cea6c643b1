/*
 * Dispatches received "map3d" revisions to one of three factory instances. Each instance is
 * resolved from the injected IServiceProvider on every call, so an unregistered factory makes
 * GetRequiredService throw at that point. All three receive the caller's FastUpdates list by
 * reference.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("map3d")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Map3Ds_V1_Factory1 : IObj_Factory
    {
        IServiceProvider serviceProvider;
        public Obj_Map3Ds_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return serviceProvider.GetRequiredService<Obj_Map3Ds_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if(revision.ObjectVersion == 2)
            {
                return serviceProvider.GetRequiredService<Obj_Map3Ds_V2_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            // Fall-through case: any ObjectVersion other than 1 or 2, for example 3 or 0, is
            // handled by the V3 factory.
            return serviceProvider.GetRequiredService<Obj_Map3Ds_V3_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
