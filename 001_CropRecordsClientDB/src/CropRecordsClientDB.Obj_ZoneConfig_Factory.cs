/*
 * Handles received "zoneconfig" sync revisions by passing each one unchanged to the injected
 * version-1 factory, which adds the resulting rows to a list instead of writing them.
 */
using CropRecordsClientDB_Standard;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{    
    [Attribute_SyncObjectName_Received("zoneconfig")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_ZoneConfig_Factory : IObj_Factory
    {
        Obj_ZoneConfig_V1_Factory obj_ZoneConfig_V1_Factory;

        public Obj_ZoneConfig_Factory(Obj_ZoneConfig_V1_Factory obj_ZoneConfig_V1_Factory)
        {
            this.obj_ZoneConfig_V1_Factory = obj_ZoneConfig_V1_Factory;
        }

        /// <summary>
        /// Uses the list-building overload, so nothing is written here; rows added to FastUpdates
        /// are written only when something later runs them.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_ZoneConfig_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
