/*
 * Handles received "soiltest" sync revisions by resolving a versioned factory, chosen by
 * ObjectVersion, from the service provider passed to the constructor. The revision, device user
 * and FastUpdates are forwarded to it by reference.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsCore;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("soiltest")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_SoilTest_V1_Factory1 : IObj_Factory
    {
        /// <summary>
        /// Queried on every ProcessRevision call, so each factory is looked up per revision.
        /// </summary>
        IServiceProvider serviceProvider;
        public Obj_SoilTest_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Versions 1 and 2 map exactly; any other value, for example 3, 0 or 5, uses the V3
            // factory. GetRequiredService throws if the chosen type is unregistered.
            if (revision.ObjectVersion == 1)
                return serviceProvider.GetRequiredService<Obj_SoilTest_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 2)
                return serviceProvider.GetRequiredService<Obj_SoilTest_V2_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return serviceProvider.GetRequiredService<Obj_SoilTest_V3_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
