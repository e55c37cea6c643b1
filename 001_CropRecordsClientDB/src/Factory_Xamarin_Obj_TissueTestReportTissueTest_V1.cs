using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("tissuetestreporttissuetest")]
[SRDISingleton]
class Obj_TissueTestReportTissueTest_Factory : IObj_Factory
{
    private Obj_TissueTestReportTissueTest_V1_Factory _factory;

    public Obj_TissueTestReportTissueTest_Factory(Obj_TissueTestReportTissueTest_V1_Factory obj_TissueTestReportTissueTest_V1_Factory) 
    {
        _factory = obj_TissueTestReportTissueTest_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        return _factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}

[SRDISingleton]
class Obj_TissueTestReportTissueTest_V1_Factory
{
    private ILogger _logger;

    public Obj_TissueTestReportTissueTest_V1_Factory(ILogger<Obj_TissueTestReportTissueTest_V1_Factory> logger)
    {
        _logger = logger;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
        try
        {
            var o = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_TissueTestReportTissueTest_V1>(revision.ObjectData)!;

            TissueTestReportTissueTest tissuetestreporttissuetest = new TissueTestReportTissueTest(revision.DBInfo, o.TissueTestReportTissueTestID);
            tissuetestreporttissuetest.TissueTestReportTissueTestID = o.TissueTestReportTissueTestID;
            if (!revision.Deleted)
            {
                tissuetestreporttissuetest.TissueTestReportID = o.TissueTestReportID;
                tissuetestreporttissuetest.TissueTestID = o.TissueTestID;
            }

            tissuetestreporttissuetest.Deleted = revision.Deleted;
            Revision databaseRevision = revision.ToDatabaseRevision(o.TissueTestReportTissueTestID, tissuetestreporttissuetest);
            tissuetestreporttissuetest.Save(databaseRevision);
            processRevisionResult.Success = true;
        }
        catch (Exception ex)
        {
            processRevisionResult.Success = false;
            processRevisionResult.ErrorMessage = $"Obj_TissueTestReportTissueTest_V1_Factory.ProcessRevision Failed: {ex.ToString()}";
            _logger.LogError($"{ex.ToString()}");
        }
        return processRevisionResult;
    }

#if DESKTOP
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
        try
        {
            var o = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_TissueTestReportTissueTest_V1>(revision.ObjectData)!;

            TissueTestReportTissueTest_FastUpdate tissuetestreporttissuetest = new TissueTestReportTissueTest_FastUpdate();
            tissuetestreporttissuetest.TissueTestReportTissueTestID = o.TissueTestReportTissueTestID;
            if (!revision.Deleted)
            {
                tissuetestreporttissuetest.TissueTestReportID = o.TissueTestReportID;
                tissuetestreporttissuetest.TissueTestID = o.TissueTestID;
            }

            tissuetestreporttissuetest.Deleted = revision.Deleted;
            Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(o.TissueTestReportTissueTestID, tissuetestreporttissuetest.TableName);
            FastUpdates.Add(tissuetestreporttissuetest);
            FastUpdates.Add(databaseRevision);
            processRevisionResult.Success = true;
        }
        catch (Exception ex)
        {
            processRevisionResult.Success = false;
            processRevisionResult.ErrorMessage = $"Obj_TissueTestReportTissueTest_V1_Factory.ProcessRevision Failed: {ex.ToString()}";
            _logger.LogError($"{ex.ToString()}");
        }
        return processRevisionResult;
    }
#endif
}
