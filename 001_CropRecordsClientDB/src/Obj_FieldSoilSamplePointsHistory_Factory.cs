/*
 * Handles received revisions for the fieldsoilsamplepointshistory object name by passing each one,
 * with the client device user and the shared fast update list, unchanged to the version 1 factory
 * given to the constructor.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldsoilsamplepointshistory")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_FieldSoilSamplePointsHistory_Factory : IObj_Factory
    {
        #region Properties
        private Obj_FieldSoilSamplePointsHistory_V1_Factory obj_fieldsoilsamplepointshistory_V1_Factory;
        #endregion

        #region Constructors
        public Obj_FieldSoilSamplePointsHistory_Factory(Obj_FieldSoilSamplePointsHistory_V1_Factory obj_FieldSoilSamplePointsHistory_V1_Factory)
        {
            obj_fieldsoilsamplepointshistory_V1_Factory = obj_FieldSoilSamplePointsHistory_V1_Factory;
        }
        #endregion

        /// <summary>
        /// FastUpdates is passed by reference, so the version 1 factory may add to or replace the
        /// caller's list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_fieldsoilsamplepointshistory_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
