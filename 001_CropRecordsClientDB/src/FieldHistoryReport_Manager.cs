/*
 * Extension methods on a field history report that read the report's fields from SQLite, work out
 * which planted fields of its farm are still missing from it, and pass the write permission check
 * through to the farm. FieldsNotOnReport calls FieldHistoryReportFields. Both need the report's
 * DBInfo connection string, and FieldsNotOnReport also needs the report's Farm.
 */
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.Data;
using JalmeDor.Core.Login;
using System.Drawing.Imaging;

namespace CropRecordsClientDB
{
    public static class FieldHistoryReport_Manager
    {
        public static List<FieldHistoryReportField> FieldHistoryReportFields(this FieldHistoryReport fieldhistoryReport)
        {
            List<FieldHistoryReportField> Result = new List<FieldHistoryReportField>();

            // The inner join on fields drops any report-field row whose field has no matching
            // fields row. The deleted=0 filter leaves soft-deleted report-field rows out.
            string SqlSelect = "SELECT fieldhistoryreportfields.fieldhistoryreportfieldid, fields.fieldname FROM fieldhistoryreportfields INNER JOIN fields on fieldhistoryreportfields.fieldid = fields.fieldid WHERE (fieldhistoryreportfields.deleted=0) and (fieldhistoryreportfields.fieldhistoryreportid=@fieldhistoryreportid);";
            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(fieldhistoryReport.DBInfo.ConnectionString))
            {
                conn.Open();
                 using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(SqlSelect, conn))
                {
                    // Bind params
                    cmd.Parameters.AddWithValue("@fieldhistoryreportid", fieldhistoryReport.FieldHistoryReportID);

                    //Query the DB
                    using (DataTable dt = new DataTable())
                    {
                        // The adapter receives the report's TimingLogger along with the command,
                        // so the fill runs through the wrapper rather than a plain SQLite adapter.
                        using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, fieldhistoryReport.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null)
                            {
                                // Rows are reordered by fieldname through the natural numeric
                                // order helper, so the returned list follows that order rather
                                // than the query's row order. When nothing matches, no rows are
                                // looped over and an empty list is returned.
                                using (DataTable dt2 = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname"))
                                {
                                    if (dt2.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt2.Rows)
                                        {
                                            Guid FieldHistoryReportFieldID = (Guid)dr["fieldhistoryreportfieldid"];
                                            // Each entry is built from DBInfo and the id alone.
                                            // The fieldname column serves only for sorting and is
                                            // not passed into the object.
                                            Result.Add(new FieldHistoryReportField(fieldhistoryReport.DBInfo, FieldHistoryReportFieldID));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }

            return Result;
        }

        public static List<Field> FieldsNotOnReport(this FieldHistoryReport fieldhistoryReport)
        {
            List<Field> Result = new List<Field>();

            // Get a list of Fields already on the report

            List<FieldHistoryReportField> fieldHistoryReportFields = fieldhistoryReport.FieldHistoryReportFields();
            // Holds the distinct FieldIDs already on the report, so a field listed twice is
            // recorded once.
            List<Guid> listOfFieldIDs = new List<Guid>();
            foreach (FieldHistoryReportField fieldHistoryReportField in fieldHistoryReportFields)
            {
                if (!listOfFieldIDs.Contains(fieldHistoryReportField.FieldID))
                {
                    listOfFieldIDs.Add(fieldHistoryReportField.FieldID);
                }
            }

            Farm_Desktop farm = fieldhistoryReport.Farm;
            // Only the farm's most recent crop year is consulted, so a field planted only in
            // earlier years is never offered.
            int cropyear = Farm_Manager.MostRecentCropYear(farm);

            foreach (Field field in Farm_Manager.FieldsPlanted(farm, cropyear, true))
            {
                // Example: if FieldsPlanted returns fields A, B and C, and A and C are already on
                // the report, the result is just B, kept in the order FieldsPlanted returned.
                if (!listOfFieldIDs.Contains(field.FieldID))
                {
                    Result.Add(field);
                }
            }

            return Result;
        }

        /// <summary>
        /// Write access follows the report's farm.
        /// </summary>
        public static bool UserHasWriteAccess(this FieldHistoryReport fieldhistoryreport, Contact contact)
        {
            // The contact and farm are checked by Farm_Manager alone; nothing specific to the
            // report itself is looked at.
            return Farm_Manager.UserHasWriteAccess(fieldhistoryreport.Farm, contact);
        }
    } // end FieldHistoryReport_Manager class
} // end namespace
