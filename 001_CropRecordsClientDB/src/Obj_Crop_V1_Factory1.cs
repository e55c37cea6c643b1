/*
 * Routes a received "crop" revision to one of six static per-version ProcessRevision methods,
 * chosen by revision.ObjectVersion through an if/else chain. The chosen method's result is
 * returned as is, and FastUpdates is passed by reference to it.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    #region Factory

    [Attribute_SyncObjectName_Received("crop")]
    class Obj_Crop_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_Crop_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return Obj_Crop_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 3)
            {
                return Obj_Crop_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 4)
            {
                return Obj_Crop_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            //V5, V6
            else if (revision.ObjectVersion == 5)
            {
                return Obj_Crop_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                // This is the fallback for every ObjectVersion outside 1 to 5. Version 6 lands
                // here, and so do 7 or 0, all handled by V6.
                return Obj_Crop_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    #endregion
}
