/*
 * Turns a stored sample name row into a version 1 sync object for sending, under the object names
 * and version set in the constructor. GetSyncObject builds the row from a revision's row ID and
 * hands it to ToSyncObject, which copies the fields unless the row or the revision is deleted.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("tissuetestsamplenames")]
    public class TissueTestSampleName_Sync : IObj_Sync
    {
        public TissueTestSampleName_Sync()
        {
            ObjectName = "tissuetestsamplename"; ObjectNamePlural = "tissuetestsamplenames";
            LatestVersion = 1;
        }


        protected override object GetSyncObject(Revision revision)
        {
            var tissuetestsamplename = new TissueTestSampleName(revision.DBInfo, revision.RowID);
            tissuetestsamplename.TissueTestSampleNameID = revision.RowID;
            return ToSyncObject(tissuetestsamplename, revision);
        }

        public object ToSyncObject(TissueTestSampleName tissuetestsamplename, Revision revision)
        {
            object obj = null;
            // Any exception is swallowed and null is returned, so callers must handle a null
            // result.
            try
            {
                var syncobj = new Obj_TissueTestSampleName_V1();
                syncobj.TissueTestSampleNameID = tissuetestsamplename.TissueTestSampleNameID;
                // If either the row or the revision is deleted, only the ID is sent and the other
                // fields keep the sync object's defaults.
                if (!tissuetestsamplename.Deleted && ! revision.Deleted)
                {
                    syncobj.FieldID = tissuetestsamplename.FieldID;
                    syncobj.TissueTestFieldAreaID = tissuetestsamplename.TissueTestFieldAreaID;
                    syncobj.SampleName = tissuetestsamplename.SampleName;
                    syncobj.Obsolete = tissuetestsamplename.Obsolete;
                    // SortOrder is sent as text: a stored 42 goes out as "42".
                    syncobj.SortOrder = tissuetestsamplename.SortOrder.ToString();
                   }

                obj = syncobj;
            }
            catch
            {
            }
            return obj;
        }
    }
}
