/*
 * Takes incoming revisions registered under the received sync object name "tissuetestreport" and
 * hands each one, with the fast-update list passed by reference, to the injected version-1
 * factory, returning that factory's result unchanged.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("tissuetestreport")]
[SRDISingleton]
class Obj_TissueTestReport_Factory : IObj_Factory
{
    private Obj_TissueTestReport_V1_Factory _factory;

    public Obj_TissueTestReport_Factory(Obj_TissueTestReport_V1_Factory obj_TissueTestReport_V1_Factory) 
    {
        _factory = obj_TissueTestReport_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        return _factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}
