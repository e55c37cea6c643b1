/*
 * Builds the outgoing sync payload for a spray report work order revision. GetSyncObject loads the
 * row named by the revision's RowID and passes it with the revision to ToSyncObject, which copies
 * it into a version-1 object.
 */
using System.Linq;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

//this object can manage online and offline stuff from one object but this case platform dependent dbinfo so we need dll separation

[Attribute_SyncObjectName_Revision("sprayreportworkorders")]
public class SprayReportWorkOrder_Sync : IObj_Sync
{
    public SprayReportWorkOrder_Sync()
    {
        ObjectName = "sprayreportworkorder";
        ObjectNamePlural = "sprayreportworkorders";
        // Version 1 matches the Obj_SprayReportWorkOrder_V1 payload built in ToSyncObject.
        LatestVersion = 1;
    }
    protected override object GetSyncObject(Revision revision)
    {
        SprayReportWorkOrder sprayreportworkorder = new SprayReportWorkOrder(revision.DBInfo, revision.RowID);
        // The ID is taken from the revision so the payload is keyed by the revision's row.
        sprayreportworkorder.SprayReportWorkOrderID = revision.RowID;
        return ToSyncObject(sprayreportworkorder, revision);
    }

    public object ToSyncObject(SprayReportWorkOrder sprayreportworkorder, Revision revision)
    {
        object Result = default;
        try
        {
            Obj_SprayReportWorkOrder_V1 objV1 = new Obj_SprayReportWorkOrder_V1();
            objV1.SprayReportWorkOrderID = sprayreportworkorder.SprayReportWorkOrderID;
            // A deleted row or a deleted revision sends only the ID.
            if (!sprayreportworkorder.Deleted && !revision.Deleted)
            {
                objV1.SortOrder = sprayreportworkorder.SortOrder;
                objV1.SprayReportID = sprayreportworkorder.SprayReportID;
                objV1.SprayReportWorkOrderID = sprayreportworkorder.SprayReportWorkOrderID;
                objV1.FieldWorkOrderID = sprayreportworkorder.FieldWorkOrderID;

            }
            Result = objV1;
        }
        catch { }
        // If copying throws, Result keeps its default of null, and the caller gets null instead of
        // an exception.
        return Result;
    }
}
