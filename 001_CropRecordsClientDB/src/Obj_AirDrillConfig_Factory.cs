/*
 * Registered under the received sync name airdrillconfig, this factory forwards each version-1
 * revision to the FastUpdates path of Obj_AirDrillConfig_V1_Factory, which queues rows instead of
 * saving them.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;

using System.Collections.Generic;
namespace CropRecordsClientDB;
[Attribute_SyncObjectName_Received("airdrillconfig")]
[SRDISingleton]
internal class Obj_AirDrillConfig_Factory : IObj_Factory
{
    private Obj_AirDrillConfig_V1_Factory aav;
    public Obj_AirDrillConfig_Factory(Obj_AirDrillConfig_V1_Factory obj_AirDrillConfig_V1_Factory)
    {

        aav = obj_AirDrillConfig_V1_Factory;

    }



    /// <summary>
    /// Passes the list by reference so the V1 factory can append the row and its revision to it.
    /// </summary>
    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        return aav.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

    }


}
