/*
 * Reads a scouting report's field entries from SQLite, skipping entries flagged deleted.
 * FieldScoutingReportFields opens its own connection, joins the entries to their fields, passes
 * the rows through DataTable_Helper.ToNaturalNumericOrder on fieldname and builds one
 * FieldScoutingReportField per remaining row. GetFieldList runs a similar join through
 * SQLiteHelper.TryQuery and returns pairs of field ID and name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    public static class FieldScoutingReport_Manager
    {
        public static List<FieldScoutingReportField> FieldScoutingReportFields(FieldScoutingReport fieldScoutingReport)
        {
            List<FieldScoutingReportField> ans = new List<FieldScoutingReportField>();
            // The inner join drops any entry whose field ID has no matching fields row. The ORDER
            // BY here is followed by a second ordering pass on fieldname below.
            string sql = "SELECT fields.fieldname, fieldscoutingreportfields.fieldscoutingreportfieldid FROM fieldscoutingreportfields " +
                         "INNER JOIN fields on fields.fieldid = fieldscoutingreportfields.fieldid " +
                         "WHERE fieldscoutingreportid=@fieldscoutingreportid and fieldscoutingreportfields.deleted=0 " +
                         "ORDER BY fields.fieldname;";

            using var conn = new SQLiteConnection(fieldScoutingReport.DBInfo.ConnectionString);
            conn.Open();

            using var command = new SQLiteCommand(sql, conn);
            command.Parameters.AddWithValue("@fieldscoutingreportid", fieldScoutingReport.FieldScoutingReportID);

            using var dataTable = new DataTable();
            using var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, fieldScoutingReport.TimingLogger);
            adapter.Fill(dataTable);

            if (dataTable != null)
            {
                using var dataTableOrdered = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dataTable, "fieldname");
                if (dataTableOrdered.Rows.Count > 0)
                {
                    foreach (DataRow row in dataTableOrdered.Rows)
                    {
                        // The column is cast directly to Guid, so the provider must return it as a
                        // Guid value. Each entry object is built from the report's DBInfo and that
                        // ID.
                        Guid fieldscoutingreportfieldID = (Guid)row["fieldscoutingreportfieldid"];
                        ans.Add(new FieldScoutingReportField(fieldScoutingReport.DBInfo, fieldscoutingreportfieldID));
                    }
                }
            }

            conn.Close();
            return ans;
        }

        public static List<(Guid fieldId, string fieldName)> GetFieldList(FieldScoutingReport fieldScoutingReport)
        {
            // DISTINCT applies to the ID and name pair, so a field that has several entries in one
            // report is listed once.
            string sql = "SELECT distinct(fields.fieldid), fields.fieldname FROM fieldscoutingreportfields " +
                "INNER JOIN fields on fields.fieldid = fieldscoutingreportfields.fieldid " +
                "WHERE fieldscoutingreportid=@fieldscoutingreportid " +
                "and fieldscoutingreportfields.deleted=0 " +
                "ORDER BY fields.fieldname;";

            var ans = new List<(Guid fieldId, string fieldName)>();

            var parameters = new List<(string name, object value)>
            {
                ("@fieldscoutingreportid", fieldScoutingReport.FieldScoutingReportID)
            };

            // An empty list comes back both when TryQuery fails and when the report has no live
            // entries.
            if (SQLiteHelper.TryQuery(fieldScoutingReport.DBInfo, sql, parameters, out var dataTable))
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    Guid fieldID = (Guid)dr["fieldid"];
                    string fieldName = dr["fieldname"].ToString();
                    ans.Add((fieldID, fieldName));
                }
                dataTable.Dispose();
            }
            return ans;

        }
    }
}
