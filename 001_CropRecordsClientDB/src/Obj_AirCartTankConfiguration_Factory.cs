/*
 * Routes each received tank-configuration revision to the handler for its payload version, using
 * the two version factories supplied through the constructor.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("aircarttankconfiguration")]
    [SRDISingleton]
    class Obj_AirCartTankConfiguration_Factory : IObj_Factory
    {
        Obj_AirCartTankConfiguration_V1_Factory obj_AircartTankConfiguration_V1;
        Obj_AirCartTankConfiguration_V2_Factory obj_AircartTankConfiguration_V2;

        public Obj_AirCartTankConfiguration_Factory(Obj_AirCartTankConfiguration_V1_Factory obj_AirCartTankConfiguration_V1_Factory,
            Obj_AirCartTankConfiguration_V2_Factory obj_AirCartTankConfiguration_V2_Factory)
        {
            this.obj_AircartTankConfiguration_V1 = obj_AirCartTankConfiguration_V1_Factory;
            this.obj_AircartTankConfiguration_V2 = obj_AirCartTankConfiguration_V2_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only ObjectVersion 1 goes to the V1 handler; every other value, including 0 or
            // anything above 2, goes to V2. The V1 handler appends rows to FastUpdates rather than
            // saving them.
            if (revision.ObjectVersion == 1)
                return obj_AircartTankConfiguration_V1.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return obj_AircartTankConfiguration_V2.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
