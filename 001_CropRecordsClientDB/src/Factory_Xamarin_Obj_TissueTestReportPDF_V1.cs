using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("tissuetestreportpdf")]
[SRDISingleton]
class Obj_TissueTestReportPDF_Factory : IObj_Factory
{
    private Obj_TissueTestReportPDF_V1_Factory _factory;

    public Obj_TissueTestReportPDF_Factory(Obj_TissueTestReportPDF_V1_Factory obj_TissueTestReportPDF_V1_Factory)
    {
        _factory = obj_TissueTestReportPDF_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        return _factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}

[SRDISingleton]
class Obj_TissueTestReportPDF_V1_Factory
{
    private ILogger _logger;

    public Obj_TissueTestReportPDF_V1_Factory(ILogger<Obj_TissueTestReportPDF_V1_Factory> logger)
    {
        _logger = logger;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
        try
        {
            Obj_TissueTestReportPDF_V1 o = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_TissueTestReportPDF_V1>(revision.ObjectData)!;

            TissueTestReportPDF tissuetestreport = new TissueTestReportPDF(revision.DBInfo, o.TissueTestReportPDFID);
            tissuetestreport.TissueTestReportPDFID = o.TissueTestReportPDFID;
            if (!revision.Deleted)
            {
                tissuetestreport.TissueTestReportID = o.TissueTestReportID;
                tissuetestreport.ReportDate = DateTime.SpecifyKind(o.ReportDate, DateTimeKind.Utc);
                tissuetestreport.FileReferenceID = o.FileReferenceID;
                tissuetestreport.FarmContactID = o.FarmContactID;
                tissuetestreport.FarmID = o.FarmID;
            }
            tissuetestreport.Deleted = revision.Deleted;
            Revision databaseRevision = revision.ToDatabaseRevision(o.TissueTestReportPDFID, tissuetestreport);
            tissuetestreport.Save(databaseRevision);
            processRevisionResult.Success = true;
        }
        catch (Exception ex)
        {
            processRevisionResult.Success = false;
            processRevisionResult.ErrorMessage = $"Obj_TissueTestReportPDF_V1_Factory.ProcessRevision Failed: {ex.ToString()}";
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
            Obj_TissueTestReportPDF_V1 o = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_TissueTestReportPDF_V1>(revision.ObjectData)!;

            TissueTestReportPDF_FastUpdate tissuetestreport = new TissueTestReportPDF_FastUpdate();
            tissuetestreport.TissueTestReportPDFID = o.TissueTestReportPDFID;
            if (!revision.Deleted)
            {
                tissuetestreport.TissueTestReportID = o.TissueTestReportID;
                tissuetestreport.ReportDate = DateTime.SpecifyKind(o.ReportDate, DateTimeKind.Utc);
                tissuetestreport.FileReferenceID = o.FileReferenceID;
                tissuetestreport.FarmContactID = o.FarmContactID;
                tissuetestreport.FarmID = o.FarmID;
            }
            tissuetestreport.Deleted = revision.Deleted;
            Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(o.TissueTestReportPDFID, tissuetestreport.TableName);
            FastUpdates.Add(tissuetestreport);
            FastUpdates.Add(databaseRevision);
            processRevisionResult.Success = true;
        }
        catch (Exception ex)
        {
            processRevisionResult.Success = false;
            processRevisionResult.ErrorMessage = $"Obj_TissueTestReportPDF_V1_Factory.ProcessRevision Failed: {ex.ToString()}";
            _logger.LogError($"{ex.ToString()}");
        }
        return processRevisionResult;
    }
#endif
}
