/*
 * Routes a received "aircarttankconfiguration" revision to a factory picked by
 * revision.ObjectVersion. A new factory instance is created for each call, its result is returned
 * as is, and the FastUpdates list is passed by reference so the caller sees any reassignment.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    #region Factory

    [Attribute_SyncObjectName_Received("aircarttankconfiguration")]
    class Obj_AirCartTankConfiguration_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only ObjectVersion 1 takes the V1 path. Any other value, such as 2, 3 or 0, is
            // handled by the V2 factory.
            if (revision.ObjectVersion == 1)
            {
                return new Obj_AirCartTankConfiguration_V1_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return new Obj_AirCartTankConfiguration_V2_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    #endregion
}
