using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;

/*
######################    IMPORTANT NOTE    ###########################
// #THESE ARE AUTOMATICALLY GENERATED CLASSES. IF YOU EDIT THEM, YOUR EDITS WILL BE OVERWRITTEN THE NEXT TIME CLASS GENERATOR RUNS.
*/
namespace CropRecordsClientDB
{
    /// <summary>
    /// This handles received "cropstage" revisions and always uses the batched V1 path.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropstage")]//IMPORTANT-Sync Object Factory Attribute
    [SRDISingleton] //IMPORTANT-Dependency Attribute
    class Obj_CropStage_Factory:IObj_Factory
    {
        Obj_CropStage_V1_Factory Obj_CropStage_V1_FactoryInstance = null;
        public Obj_CropStage_Factory(Obj_CropStage_V1_Factory obj_CropStage_V1_Factory):base()
        {
            Obj_CropStage_V1_FactoryInstance = obj_CropStage_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_CropStage_V1_FactoryInstance.ProcessRevision(revision,clientDeviceUser, ref FastUpdates);
        }
    }



}//namespace CropRecordsClientDB
