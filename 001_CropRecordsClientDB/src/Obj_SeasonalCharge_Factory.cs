/*
 * Entry point for received "seasonalcharge" sync objects. It holds the injected
 * Obj_SeasonalCharge_V1_Factory and passes every revision on to it.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("seasonalcharge")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_SeasonalCharge_Factory : IObj_Factory
    {
        private Obj_SeasonalCharge_V1_Factory _SeasonalCharge_V1_Factory;

        public Obj_SeasonalCharge_Factory(Obj_SeasonalCharge_V1_Factory obj_SeasonalCharge_V1_Factory)
        {
           _SeasonalCharge_V1_Factory = obj_SeasonalCharge_V1_Factory;
        }

        /// <summary>
        /// Only the deferred overload is forwarded, so through this class revisions reach the
        /// list-building path and never the direct database write.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _SeasonalCharge_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
