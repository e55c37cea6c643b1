/*
 * Receives incoming companycropsetting objects and forwards each revision, together with the
 * caller's fast-update list, unchanged to the injected V1 factory, which does all the work.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("companycropsetting")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_CompanyCropSetting_Factory : IObj_Factory
    {
        Obj_CompanyCropSetting_V1_Factory _CompanyCropSetting_V1_Factory = null;
        public Obj_CompanyCropSetting_Factory(Obj_CompanyCropSetting_V1_Factory obj_CompanyCropSetting_V1_Factory)
        {
            _CompanyCropSetting_V1_Factory = obj_CompanyCropSetting_V1_Factory;
        }

        /// <summary>
        /// The list is passed by ref, and the V1 factory appends a row and its revision to it;
        /// nothing is written to the database here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _CompanyCropSetting_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
