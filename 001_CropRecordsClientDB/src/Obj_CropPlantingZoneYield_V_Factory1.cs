/*
 * Routes received sync revisions for crop planting zone yields to a version-specific factory
 * resolved through dependency injection.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Routes received sync revisions for the <see cref="CropPlantingZoneYield"/> table to the versioned factory for that table.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropplantingzoneyield")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_CropPlantingZoneYield_V_Factory1 : IObj_Factory
    {
        /// <summary>
        /// Kept for the object's lifetime so the version 1 factory can be resolved on each call.
        /// </summary>
        IServiceProvider serviceProvider;
        public Obj_CropPlantingZoneYield_V_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only object version 1 is handled, and GetRequiredService throws if that factory
            // isn't registered.
            if (revision.ObjectVersion == 1)
                return serviceProvider.GetRequiredService<Obj_CropPlantingZoneYield_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            // Any other object version gets null instead of a result.
            return null;
        }
    }

        
}
