/*
 * Adds extension methods on SoilTestReport. One lists the report's non-deleted field entries and
 * the other decides write access from the report's farm. The field list comes from a single joined
 * query and becomes one SoilTestReportField per row, each built with the report's own DBInfo.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class SoilTestReport_Manager
    {
        /// <summary>
        /// Returns an empty list when the report has no live field rows. Rows are sorted by
        /// fieldname in SQL and then passed through DataTable_Helper.ToNaturalNumericOrder on the
        /// same column, and the list follows the order of the table that helper returns.
        /// </summary>
        public static List<SoilTestReportField> SoilTestReportFields(this SoilTestReport soilTestReport)
        {
            List<SoilTestReportField> soilTestReportFields = new List<SoilTestReportField>();
            // The inner join drops any entry whose fieldid has no match in fields.
            string sqlquery = "SELECT fields.fieldname, soiltestreportfields.soiltestreportfieldid FROM soiltestreportfields " +
                "INNER JOIN fields on soiltestreportfields.fieldid = fields.fieldid WHERE (soiltestreportfields.deleted=0) and (soiltestreportfields.soiltestreportid=@soiltestreportid) ORDER BY fields.fieldname;";

            using (SQLiteConnection Connection = new SQLiteConnection(soilTestReport.DBInfo.ConnectionString))
            {

                Connection.Open();
                using (SQLiteCommand Command = new SQLiteCommand(sqlquery, Connection))
                {
                    Command.Parameters.AddWithValue("@soiltestreportid", soilTestReport.SoilTestReportID);

                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(Command, soilTestReport.TimingLogger))
                        {
                            adapter.Fill(dt);
                            if (dt != null)
                            {
                                using (DataTable newdt = DataTable_Helper.ToNaturalNumericOrder(dt,"fieldname"))
                                {
                                    if (newdt.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in newdt.Rows)
                                        {
                                            Guid SoilTestReportFieldGuid = (Guid)dr["soiltestreportfieldid"];
                                            soilTestReportFields.Add(new SoilTestReportField(soilTestReport.DBInfo,SoilTestReportFieldGuid));
                                        }
                                    }
                                }

                            }
                        }
            
                    }

                }
                Connection.Close();
            }

            return soilTestReportFields;

        }






        /// <summary>
        /// Write access follows the report's farm.
        /// </summary>
        public static bool UserHasWriteAccess(this SoilTestReport soiltestreport, Contact contact)
        {
            // Goes through the report's Farm property, so access depends only on the farm the
            // report points to.
            return Farm_Manager.UserHasWriteAccess(soiltestreport.Farm, contact);
        }
    }
}
