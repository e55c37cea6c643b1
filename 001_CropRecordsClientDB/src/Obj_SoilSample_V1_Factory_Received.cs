/*
 * Handles received "soilsample" sync revisions by picking one of six versioned factories from the
 * injected service provider, according to the revision's ObjectVersion. The revision, device user
 * and FastUpdates list are forwarded to it by reference, so the chosen factory works on the
 * caller's list.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsCore;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("soilsample")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_SoilSample_V1_Factory_Received : IObj_Factory
    {
        /// <summary>
        /// Used on each call to resolve the versioned factory, so a factory type must be registered
        /// before a revision of its version arrives.
        /// </summary>
        IServiceProvider serviceProvider;
        public Obj_SoilSample_V1_Factory_Received(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Versions 1 through 5 map to their own factories; anything else, for example 6, 0 or
            // 9, reaches the V6 factory. GetRequiredService throws when the chosen type is not
            // registered.
            if (revision.ObjectVersion == 1)
                return serviceProvider.GetRequiredService<Obj_SoilSample_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 2)
                return serviceProvider.GetRequiredService<Obj_SoilSample_V2_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 3)
                return serviceProvider.GetRequiredService<Obj_SoilSample_V3_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 4)
                return serviceProvider.GetRequiredService<Obj_SoilSample_V4_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 5)
                return serviceProvider.GetRequiredService<Obj_SoilSample_V5_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return serviceProvider.GetRequiredService<Obj_SoilSample_V6_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
