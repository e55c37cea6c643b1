/*
 * Handles received "herbiciderateunit" sync revisions. It resolves
 * Obj_HerbicideRateUnit_V1_Factory from the service provider passed to the constructor, then
 * forwards the revision, device user and fast-update list to it.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("herbiciderateunit")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_HerbicideRateUnit_V1_Factory1 : IObj_Factory
    {
        IServiceProvider serviceProvider;
        public Obj_HerbicideRateUnit_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // The factory is resolved on every call. GetRequiredService throws if it is not
            // registered, whatever the revision's ObjectVersion.
            return serviceProvider.GetRequiredService<Obj_HerbicideRateUnit_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
