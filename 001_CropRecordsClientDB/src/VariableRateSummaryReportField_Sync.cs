/*
 * Builds the version-1 outgoing sync object for a variableratesummaryreportfields revision.
 * GetSyncObject loads the row named by the revision's RowID, and ToSyncObject copies the row's ID.
 * It also copies the field and report IDs, but only when neither the row nor the revision is
 * marked deleted.
 */
using System;

using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variableratesummaryreportfields")]
    public class VariableRateSummaryReportField_Sync : IObj_Sync
    {
        public VariableRateSummaryReportField_Sync()
        {
            ObjectName = "variableratesummaryreportfield";
            ObjectNamePlural = "variableratesummaryreportfields";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            //Get Object that revision pertains to
            VariableRateSummaryReportField variableratesummaryreportfield = new VariableRateSummaryReportField(revision.DBInfo, revision.RowID);
            // The constructor's Load resets the ID to Guid.Empty when the row is not found, so it
            // is set again to keep the sync object matching the revision.
            variableratesummaryreportfield.VariableRateSummaryReportFieldID = revision.RowID;
            return ToSyncObject(variableratesummaryreportfield, revision);
        }
        public object ToSyncObject(VariableRateSummaryReportField variableratesummaryreportfield, Revision revision)
        {
            object SyncObject = null;
            try
            {
                Obj_VariableRateSummaryReportField_V1 variableratesummaryreportfield_V1 = new Obj_VariableRateSummaryReportField_V1();
                variableratesummaryreportfield_V1.VariableRateSummaryReportFieldID = variableratesummaryreportfield.VariableRateSummaryReportFieldID;
                // For a deleted row or revision only the ID is sent; the other IDs keep the V1
                // object's defaults.
                if (variableratesummaryreportfield.Deleted || revision.Deleted)
                {
                    //skip
                }
                else
                {
                    variableratesummaryreportfield_V1.FieldID=variableratesummaryreportfield.FieldID;
variableratesummaryreportfield_V1.VariableRateSummaryReportID=variableratesummaryreportfield.VariableRateSummaryReportID;

                }
                SyncObject = variableratesummaryreportfield_V1;
            }
            catch
            {

            }
            // Returns null if an exception occurred before the assignment, because the catch is
            // empty.
            return (SyncObject);
        }
    }
}
