/*
 * Turns a stored field history report into the version 1 object sent out during sync, keyed by the
 * revision's row id. GetSyncObject loads the report for the revision, sets its id and hands it to
 * ToSyncObject, which fills the payload.
 */
using CropRecordsPCL;
using JalmeDor.Core.Login;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldhistoryreports")]
    public class FieldHistoryReport_Sync : IObj_Sync
    {
        public FieldHistoryReport_Sync()
        {
            // Sets the singular and plural object names and the version this class reports; the
            // plural matches the value given in the class attribute.
            ObjectName = "fieldhistoryreport";
            ObjectNamePlural = "fieldhistoryreports";
            LatestVersion = 1;
        }


        protected override object GetSyncObject(Revision revision)
        {
            FieldHistoryReport fieldhistoryreport = new FieldHistoryReport(revision.DBInfo, revision.RowID);
            // The id is set from the revision again after construction, so the payload key always
            // equals revision.RowID.
            fieldhistoryreport.FieldHistoryReportID = revision.RowID;
            return ToSyncObject(fieldhistoryreport, revision);
        }


        public object ToSyncObject(FieldHistoryReport fieldhistoryreport, Revision revision)
        {
            object Result = null;
            try
            {
                Obj_FieldHistoryReport_V1 final = new Obj_FieldHistoryReport_V1();

                // Primary Key
                final.FieldHistoryReportID = fieldhistoryreport.FieldHistoryReportID;

                // When either the report or the revision is marked deleted, only the primary key
                // is filled, so a deletion goes out as a bare id.
                if ((fieldhistoryreport.Deleted == false) && (revision.Deleted == false))
                {

                    // Foreign Keys           
                    final.FarmContactID = fieldhistoryreport.FarmContactID;
                    final.ReportDataJSON = fieldhistoryreport.ReportDataJSON;
                    final.Description = fieldhistoryreport.Description;
                    final.ReportDataVersion = fieldhistoryreport.ReportDataVersion;
                    final.FarmID = fieldhistoryreport.FarmID;
                    
                    final.ReportDate = fieldhistoryreport.ReportDate;
                    


                }

                Result = final;

            }
            catch
            {

            }
            // Any exception during mapping leaves Result null, and that null is what the caller
            // gets back.
            return Result;
        }
    } // end FieldHistoryReport_Sync class

} // end namespace
