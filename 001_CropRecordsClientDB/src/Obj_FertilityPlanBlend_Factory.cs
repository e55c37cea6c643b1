/*
 * Routes an incoming fertility plan blend revision to the factory for its object version. Version
 * 1 goes to the V1 factory, and every other version number, whether 0 or higher than 2, goes to
 * the V2 factory. Only the batched overload is forwarded, so the result and any appended fast
 * updates come straight from the chosen factory.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

/// <summary>
/// Ties this factory to the "fertilityplanblend" sync object name.
/// </summary>
[Attribute_SyncObjectName_Received("fertilityplanblend")]
[CropRecordsPCL.SRDISingleton]
internal class Obj_FertilityPlanBlend_Factory : IObj_Factory
{
    private Obj_FertilityPlanBlend_V1_Factory _Obj_FertilityPlanBlend_V1_Factory;
    private Obj_FertilityPlanBlend_V2_Factory _Obj_FertilityPlanBlend_V2_Factory;

    public Obj_FertilityPlanBlend_Factory(Obj_FertilityPlanBlend_V1_Factory obj_FertilityPlanBlend_V1_Factory, Obj_FertilityPlanBlend_V2_Factory obj_FertilityPlanBlend_V2_Factory)
    {
        _Obj_FertilityPlanBlend_V1_Factory = obj_FertilityPlanBlend_V1_Factory;
        _Obj_FertilityPlanBlend_V2_Factory = obj_FertilityPlanBlend_V2_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
    {
        if (revision.ObjectVersion == 1)
        {
            return _Obj_FertilityPlanBlend_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
        else
        {
            return _Obj_FertilityPlanBlend_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
