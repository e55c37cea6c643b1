/*
 * Extension methods for VariableRateSummaryReport. VariableRateSummaryReportFields reads the
 * report's non-deleted field links joined to the fields table and re-sorts them by field name with
 * DataTable_Helper.ToNaturalNumericOrder. It then builds a VariableRateSummaryReportField for each
 * link, and each of those runs its own load query. UserHasWriteAccess defers to Farm_Manager for
 * the report's farm.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
namespace CropRecordsClientDB
{
    public static class VariableRateSummaryReport_Manager
    {
		public static List<VariableRateSummaryReportField> VariableRateSummaryReportFields(this VariableRateSummaryReport variableRateSummaryReport)
        {
            List<VariableRateSummaryReportField> VariableRateSummaryReportFields = new List<VariableRateSummaryReportField>();
            // The INNER JOIN drops links whose fieldid has no matching fields row, and deleted=0
            // hides soft-deleted links.
            String sqliteCommandText = "SELECT fields.fieldname, variableratesummaryreportfields.variableratesummaryreportfieldid FROM variableratesummaryreportfields INNER JOIN fields on variableratesummaryreportfields.fieldid = fields.fieldid WHERE (variableratesummaryreportfields.deleted=0) and (variableratesummaryreportfields.variableratesummaryreportid=@variableratesummaryreportid) ORDER BY fields.fieldname;";
            using (SQLiteConnection cn = new SQLiteConnection(variableRateSummaryReport.DBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqliteCommandText, cn))
                {
                    cmd.Parameters.AddWithValue("@variableratesummaryreportid", variableRateSummaryReport.VariableRateSummaryReportID);
                    using (DataTable dt = new DataTable())
                    {
                        // The adapter is given the report's TimingLogger along with the command.
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, variableRateSummaryReport.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null)
                            {
                                // The order of this re-sorted table, not the SQL ORDER BY, decides
                                // the order of the returned list.
                                using (DataTable dt2 = DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname"))
                                {
                                    if (dt2.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt2.Rows)
                                        {
                                            Guid gid = (Guid)dr["variableratesummaryreportfieldid"];
                                            // Each constructor opens its own connection and loads
                                            // the row, so a report with N fields costs N extra
                                            // queries.
                                            VariableRateSummaryReportFields.Add(new VariableRateSummaryReportField(variableRateSummaryReport.DBInfo, gid));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            // Empty, never null, when the report has no matching links.
            return (VariableRateSummaryReportFields);
        }

        /// <summary>
        /// Write access follows the report's farm.
        /// </summary>
        public static bool UserHasWriteAccess(this VariableRateSummaryReport variableratesummaryreport, Contact contact)
        {
            return Farm_Manager.UserHasWriteAccess(variableratesummaryreport.Farm, contact);
        }
    }
}
