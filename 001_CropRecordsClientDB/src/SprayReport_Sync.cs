/*
 * Builds the outgoing sync payload for a spray report revision. GetSyncObject loads the report
 * named by the revision's RowID and hands it, with the revision, to ToSyncObject. ToSyncObject
 * copies the report's description, farm, creator, issued flag, and the three report path, status
 * and date groups into a version-1 object.
 */
using System.ComponentModel;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

//this object can manage online and offline stuff from one object but this case platform dependent dbinfo so we need dll separation

[Attribute_SyncObjectName_Revision("sprayreports")]
public class SprayReport_Sync : IObj_Sync
{
    public SprayReport_Sync()
    {
        ObjectName = "sprayreport";
        ObjectNamePlural = "sprayreports";
        // Version 1 matches the Obj_SprayReport_V1 payload built in ToSyncObject.
        LatestVersion = 1;
    }
    protected override object GetSyncObject(Revision revision)
    {
        SprayReport sprayreport = new SprayReport(revision.DBInfo, revision.RowID);
        // The ID comes from the revision, so the payload is keyed by the revision's row.
        sprayreport.SprayReportID = revision.RowID;
        return ToSyncObject(sprayreport, revision);
    }

    public object ToSyncObject(SprayReport sprayreport, Revision revision)
    {
        object Result = default;
        try
        {
            Obj_SprayReport_V1 objV1 = new Obj_SprayReport_V1();
            objV1.SprayReportID = sprayreport.SprayReportID;
            // When either the report or the revision is deleted, the payload carries only
            // SprayReportID and every other field keeps the default of Obj_SprayReport_V1.
            if (!sprayreport.Deleted && !revision.Deleted)
            {
                objV1.Description = sprayreport.Description;
                objV1.FarmID = sprayreport.FarmID;
                objV1.HerbicideSummaryReportDate = sprayreport.HerbicideSummaryReportDate;
                objV1.HerbicideSummaryReportPath = sprayreport.HerbicideSummaryReportPath;
                objV1.HerbicideSummaryReportStatus = sprayreport.HerbicideSummaryReportStatus;
                objV1.HerbicideUsedReportDate = sprayreport.HerbicideUsedReportDate;
                objV1.HerbicideUsedReportPath = sprayreport.HerbicideUsedReportPath;
                objV1.HerbicideUsedReportStatus = sprayreport.HerbicideUsedReportStatus;
                objV1.Issued = sprayreport.Issued;
                objV1.SprayReportDate = sprayreport.SprayReportDate;
                objV1.SprayReportID = sprayreport.SprayReportID;
                objV1.SprayReportPath = sprayreport.SprayReportPath;
                objV1.SprayReportStatus = sprayreport.SprayReportStatus;
                objV1.CreatedByFarmContactID = sprayreport.CreatedByFarmContactID;

            }
            Result = objV1;
        }
        catch { }
        // Any exception while copying leaves Result as null, which is returned instead of the
        // exception.
        return Result;
    }
}
