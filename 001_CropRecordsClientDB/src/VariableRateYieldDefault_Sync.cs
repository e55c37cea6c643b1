/*
 * Builds the outgoing sync payload for a variablerateyielddefaults revision. The row is loaded by
 * the revision's RowID and copied into Obj_VariableRateYieldDefault_V1, with LatestVersion set to
 * 1. Only the ID is filled in when the row or the revision is deleted, and any failure yields a
 * null payload.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variablerateyielddefaults")]
    public class VariableRateYieldDefault_Sync : IObj_Sync
    {
        public VariableRateYieldDefault_Sync()
        {
            ObjectName = "variablerateyielddefault";
            ObjectNamePlural = "variablerateyielddefaults";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            VariableRateYieldDefault variablerateyielddefault = new VariableRateYieldDefault(revision.DBInfo, revision.RowID);
            // Load already keeps the requested ID on a miss; this assignment makes the ID equal
            // RowID in every case.
            variablerateyielddefault.VariableRateYieldDefaultID = revision.RowID;
            return ToSyncObject(variablerateyielddefault, revision);
        }

        public object ToSyncObject(VariableRateYieldDefault variablerateyielddefault, Revision revision)
        {
            Obj_VariableRateYieldDefault_V1 r = null;

            try
            {
                r = new Obj_VariableRateYieldDefault_V1();

                r.VariableRateYieldDefaultID = variablerateyielddefault.VariableRateYieldDefaultID;

                // Deleted rows send only the ID, and the other payload fields keep their
                // Obj_VariableRateYieldDefault_V1 defaults. A missing row loads as not deleted, so
                // for it only revision.Deleted can hide the fields.
                if (!variablerateyielddefault.Deleted && !revision.Deleted)
                {
                    r.SortOrder = variablerateyielddefault.SortOrder;
                    r.YieldDefaultJSON = variablerateyielddefault.YieldDefaultJSON;
                    r.Description = variablerateyielddefault.Description;
                    r.YieldDefaultVersion = variablerateyielddefault.YieldDefaultVersion;
                    r.ContactID = variablerateyielddefault.ContactID;
                }
            }
            catch
            {
                // Any failure becomes a null payload rather than an exception.
                r = null;
            }
            return r;
        }

    }
}
