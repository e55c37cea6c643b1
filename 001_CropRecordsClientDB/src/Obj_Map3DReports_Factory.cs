/*
 * Hands every revision given to ProcessRevision straight to the injected V1 factory's fast-update
 * overload, so nothing is saved here and the caller's list receives the rows it builds.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;


namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    [Attribute_SyncObjectName_Received("map3dreport")]
    class Obj_Map3DReports_Factory : IObj_Factory
    {
        private Obj_Map3DReports_V1_Factory map3DReports_V1_Factory;

        public Obj_Map3DReports_Factory(Obj_Map3DReports_V1_Factory obj_Map3DReports_V1_Factory)
        {
            map3DReports_V1_Factory = obj_Map3DReports_V1_Factory;
        }

        /// <summary>
        /// FastUpdates is passed on by ref and grows by the two items the V1 factory adds; its
        /// result is returned unchanged.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return map3DReports_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
