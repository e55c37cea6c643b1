/*
 * Converts a local weed severity row into its version 1 sync object for revisions named
 * "weedseverities". GetSyncObject loads the row for the revision's ID and hands it to
 * ToSyncObject, which fills the fields only for rows that are not deleted.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using System;
 
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("weedseverities")]
    public class WeedSeverity_Sync : IObj_Sync
    {
        public WeedSeverity_Sync()
        {
            ObjectName = "weedseverity";
            ObjectNamePlural = "weedseverities";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            var weedseverity = new WeedSeverity(revision.DBInfo, revision.RowID);
            // Load clears the ID when no row is found, so it is set again here to keep the
            // revision's ID in the output.
            weedseverity.WeedSeverityID = revision.RowID;
            var obj = ToSyncObject(weedseverity, revision);
            return obj;
        }

        public object ToSyncObject(WeedSeverity weedseverity, Revision revision)
        {
            object returnObj = null;
            try
            {
                var obj = new CropRecordsPCL.Sync.Obj_WeedSeverity_V1();
                obj.WeedSeverityID = weedseverity.WeedSeverityID;
                // A deleted row or a deleted revision sends only the ID.
                if (!weedseverity.Deleted && !revision.Deleted)
                {
                    obj.Severity = weedseverity.Severity;
                    obj.Obsolete = weedseverity.Obsolete;
                    // SortOrder is sent as decimal text, for example 638000 becomes "638000".
                    obj.SortOrder = weedseverity.SortOrder.ToString();
 
                }

                returnObj = obj;
            }
            catch
            {
                
            }
            // Any exception leaves returnObj null, so the caller gets null instead of an error.
            return returnObj;
        }

    }
}
