/*
 * Builds version-1 sync objects for baymapreportfields revisions. GetSyncObject loads the row
 * named by the revision, and ToSyncObject copies its report and bay map IDs. If anything throws,
 * the result is null.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB;
[Attribute_SyncObjectName_Revision("baymapreportfields")]
public class BayMapReportField_Sync : IObj_Sync
{
    public BayMapReportField_Sync()
    {
        ObjectName = "baymapreportfield";
        ObjectNamePlural = "baymapreportfields";
        LatestVersion = 1;
    }

    protected override object GetSyncObject(Revision revision)
    {
        BayMapReportField baymap = new BayMapReportField(revision.DBInfo, revision.RowID);
        // A missing row leaves the loaded object cleared to Guid.Empty, so the ID is set again and
        // the sync object still names the row.
        baymap.BayMapReportFieldID = revision.RowID;
        return ToSyncObject(baymap, revision);
    }

    public object ToSyncObject(BayMapReportField baymap, Revision revision) //not in interface
    {
        object syncobject = null;

        try
        {
            Obj_BayMapReportFields_V1 obj = new Obj_BayMapReportFields_V1();
            obj.BayMapReportFieldID = baymap.BayMapReportFieldID;
            // For a deleted row or revision, only the row ID is sent.
            if ((baymap.Deleted == false) && (revision.Deleted == false))
            {
                obj.BayMapReportID = baymap.BayMapReportID;
                obj.BayMapID = baymap.BayMapID;
            }
            syncobject = obj;
        }
        catch { }
        return syncobject;
    }
}
