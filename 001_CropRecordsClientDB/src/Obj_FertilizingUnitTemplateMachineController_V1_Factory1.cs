/*
 * Handles a received "fertilizingunittemplatemachinecontroller" revision by building a new
 * Obj_FertilizingUnitTemplateMachineController_V1_Factory per call and returning its
 * ProcessRevision result. FastUpdates is passed by reference, so the caller sees any list the
 * factory assigns.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    #region Factory

    [Attribute_SyncObjectName_Received("fertilizingunittemplatemachinecontroller")]
    class Obj_FertilizingUnitTemplateMachineController_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return new Obj_FertilizingUnitTemplateMachineController_V1_Factory().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    #endregion
}
