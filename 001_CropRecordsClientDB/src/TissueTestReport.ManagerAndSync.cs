/*
 * Extension methods for a tissue test report's links to its tissue tests, plus the sync adapter
 * that serializes a report. The queries join the tissuetestreporttissuetests link table to
 * tissuetests, and through it to field areas or fields, skipping link and test rows flagged
 * deleted. Each method opens its own SQLite connection from the report's DBInfo, fills a DataTable
 * through the timing-logged adapter, and turns each returned GUID into a model object.
 * AddTissueTest checks for an existing live link before creating one. TissueTestReport_Sync
 * rebuilds a report from a revision's RowID and copies its data into the V1 sync object unless the
 * row or the revision is deleted.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Database = CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds no state: every method works from the report passed in and opens and disposes its own
    /// connection. Exceptions from SQLite or from the GUID casts propagate to the caller.
    /// </summary>
    public static class TissueTestReport_Manager
    {
        /// <summary>
        /// Write access follows the report's farm.
        /// </summary>
        public static bool UserHasWriteAccess(this TissueTestReport tissueTestReport, Contact contact)
        {
            return Farm_Manager.UserHasWriteAccess(tissueTestReport.Farm, contact);
        }

        /// <summary>
        /// Returns the tests on this report for one field, ordered by their field area's sortorder.
        /// Only the field's FieldID is read. The inner join to tissuetestfieldareas drops any test
        /// whose tissuetestfieldareaid has no matching area row.
        /// </summary>
        public static List<TissueTest> GetTissueTestsOnReportForField(this TissueTestReport tissueTestReport, IField field)
        {
            List<TissueTest> retVal = new List<TissueTest>();

            // The deleted flag is checked on the link and test rows only, so a deleted field area
            // still supplies the ordering for its tests.
            string select = "SELECT tissuetestreporttissuetests.tissuetestid FROM tissuetestreporttissuetests INNER join tissuetests on tissuetestreporttissuetests.tissuetestid = tissuetests.tissuetestid " +
                                                                               "INNER join tissuetestfieldareas on tissuetestfieldareas.tissuetestfieldareaid = tissuetests.tissuetestfieldareaid " +
                            "WHERE (tissuetestreporttissuetests.deleted=0) and (tissuetests.deleted=0) and (tissuetestreporttissuetests.tissuetestreportid=@tissuetestreportid) and (tissuetests.fieldid=@fieldid) " +
                            "ORDER BY tissuetestfieldareas.sortorder;";

            using (SQLiteConnection cn = new SQLiteConnection(tissueTestReport.DBInfo.ConnectionString))
            {
                cn.Open();

                using (SQLiteCommand command = new SQLiteCommand(select, cn))
                {
                    command.Parameters.AddWithValue("@tissuetestreportid", tissueTestReport.TissueTestReportID);
                    // Both IDs are bound as parameters, so the SQL text stays constant.
                    command.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable dataTable = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, tissueTestReport.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);

                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dataTable.Rows)
                                    {
                                        // The cast needs the provider to return the column as a
                                        // Guid. Any other type throws InvalidCastException out of
                                        // this method.
                                        Guid tissueTestID = (Guid)row["tissuetestid"];
                                        // One test object is built per returned row, from its ID
                                        // and the report's DBInfo.
                                        retVal.Add(new TissueTest(tissueTestReport.DBInfo, tissueTestID));
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Uses the same filter and order as GetTissueTestsOnReportForField but returns the link
        /// rows' IDs instead of the tests'. This method takes a concrete Field rather than IField.
        /// </summary>
        public static List<TissueTestReportTissueTest> GetTissueTestReportTissueTestsForField(this TissueTestReport tissueTestReport, Field field)
        {
            List<TissueTestReportTissueTest> retVal = new List<TissueTestReportTissueTest>();

            string select = "SELECT tissuetestreporttissuetests.tissuetestreporttissuetestid FROM tissuetestreporttissuetests INNER join tissuetests on tissuetestreporttissuetests.tissuetestid = tissuetests.tissuetestid " +
                                                                                   "INNER join tissuetestfieldareas on tissuetestfieldareas.tissuetestfieldareaid = tissuetests.tissuetestfieldareaid " +
                                            "WHERE (tissuetestreporttissuetests.deleted=0) and (tissuetests.deleted=0) and (tissuetestreporttissuetests.tissuetestreportid=@tissuetestreportid) and (tissuetests.fieldid=@fieldid) " +
                                            "ORDER BY tissuetestfieldareas.sortorder;";

            using (SQLiteConnection cn = new SQLiteConnection(tissueTestReport.DBInfo.ConnectionString))
            {
                cn.Open();

                using (SQLiteCommand command = new SQLiteCommand(select, cn))
                {
                    command.Parameters.AddWithValue("@tissuetestreportid", tissueTestReport.TissueTestReportID);
                    command.Parameters.AddWithValue("@fieldid", field.FieldID);

                    using (DataTable dataTable = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, tissueTestReport.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);

                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dataTable.Rows)
                                    {
                                        Guid tissueTestReportTissueTestID = (Guid)row["tissuetestreporttissuetestid"];
                                        retVal.Add(new TissueTestReportTissueTest(tissueTestReport.DBInfo, tissueTestReportTissueTestID));
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Returns all live links on the report across every field. The SQL orders by field name
        /// and then by test report date, and the result is then re-sorted by field name in natural
        /// numeric order.
        /// </summary>
        public static List<TissueTestReportTissueTest> TissueTestReportTissueTests(this TissueTestReport tissueTestReport)
        {
            List<TissueTestReportTissueTest> retVal = new List<TissueTestReportTissueTest>();

            // fieldname is selected for the natural sort below. The join to fields also drops
            // links whose field is deleted.
            string select = "SELECT fieldname, tissuetestreporttissuetestid FROM tissuetestreporttissuetests INNER join tissuetests on tissuetestreporttissuetests.tissuetestid = tissuetests.tissuetestid " +
                                                                              "INNER join fields on fields.fieldid = tissuetests.fieldid " +
                            "WHERE (tissuetestreporttissuetests.deleted=0) and (fields.deleted=0) and (tissuetests.deleted=0) and (tissuetestreportid=@tissuetestreportid) " +
                            "ORDER BY fields.fieldname, tissuetests.reportdate;";

            using (SQLiteConnection cn = new SQLiteConnection(tissueTestReport.DBInfo.ConnectionString))
            {
                cn.Open();

                using (SQLiteCommand command = new SQLiteCommand(select, cn))
                {
                    command.Parameters.AddWithValue("@tissuetestreportid", tissueTestReport.TissueTestReportID);

                    using (DataTable dataTable = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, tissueTestReport.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);

                            if (dataTable != null)
                            {
                                // Natural numeric order puts "Field 2" before "Field 10", whereas
                                // the SQL text sort puts "Field 10" first. The sorted table is
                                // disposed by its using block.
                                using (DataTable sortedTable = dataTable.ToNaturalNumericOrder("fieldname"))
                                {
                                    if (sortedTable.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in sortedTable.Rows)
                                        {
                                            Guid tissueTestReportTissueTestID = (Guid)row["tissuetestreporttissuetestid"];
                                            retVal.Add(new TissueTestReportTissueTest(tissueTestReport.DBInfo, tissueTestReportTissueTestID));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                cn.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Returns the distinct fields that have at least one live test on the report. GROUP BY
        /// gives one row per field even when a field has many tests. The SQL ORDER BY fieldid is
        /// superseded by the natural sort on fieldname below.
        /// </summary>
        public static List<Field> FieldsOnReport(this TissueTestReport tissueTestReport)
        {
            List<Field> retVal = new List<Field>();

            string select = "SELECT fields.fieldid, fields.fieldname FROM tissuetestreporttissuetests INNER join tissuetests on tissuetestreporttissuetests.tissuetestid = tissuetests.tissuetestid " +
                                                                              "INNER join fields on fields.fieldid = tissuetests.fieldid " +
                            "WHERE (tissuetestreporttissuetests.deleted=0) and (fields.deleted=0) and (tissuetests.deleted=0) and (tissuetestreportid=@tissuetestreportid) " +
                            "GROUP BY fields.fieldid, fields.fieldname ORDER BY fields.fieldid, fields.fieldname;";

            using (SQLiteConnection cn = new SQLiteConnection(tissueTestReport.DBInfo.ConnectionString))
            {
                cn.Open();

                using (SQLiteCommand command = new SQLiteCommand(select, cn))
                {
                    command.Parameters.AddWithValue("@tissuetestreportid", tissueTestReport.TissueTestReportID);

                    using (DataTable dataTable = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, tissueTestReport.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);

                            if (dataTable != null)
                            {
                                using (DataTable sortedTable = dataTable.ToNaturalNumericOrder("fieldname"))
                                {
                                    if(sortedTable.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in sortedTable.Rows)
                                        {
                                            Guid fieldID = (Guid)row["fieldid"];
                                            // Fields are built from their IDs with the report's
                                            // DBInfo, in the naturally sorted order.
                                            retVal.Add(new Field(tissueTestReport.DBInfo, fieldID));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Links a test to the report unless a live link already exists. It returns the new link,
        /// or null when a link exists, so null means "already on the report" rather than failure.
        /// Example: two calls with the same test return a link and then null.
        /// </summary>
        public static TissueTestReportTissueTest AddTissueTest(this TissueTestReport tissueTestReport, TissueTest tissueTest)
        {
            TissueTestReportTissueTest retVal = null;

            bool tttrExists = false;

            // Only links with deleted=0 count. A previously deleted link does not block a new one,
            // so a new row is added alongside it.
            string select = "SELECT tissuetestreporttissuetestid FROM tissuetestreporttissuetests WHERE (deleted=0) and (tissuetestreportid=@tissuetestreportid) and (tissuetestid=@tissuetestid);";
            using (SQLiteConnection cn = new SQLiteConnection(tissueTestReport.DBInfo.ConnectionString))
            {
                cn.Open();

                using (SQLiteCommand command = new SQLiteCommand(select, cn))
                {
                    command.Parameters.AddWithValue("@tissuetestreportid", tissueTestReport.TissueTestReportID);
                    command.Parameters.AddWithValue("@tissuetestid", tissueTest.TissueTestID);

                    using (DataTable dataTable = new DataTable())
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, tissueTestReport.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);

                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > 0)
                                {
                                    tttrExists = true;
                                }
                            }
                        }
                    }
                }

                // The lookup connection is closed before the insert, so the existence check and
                // the Save are separate steps.
                cn.Close();
            }

            if (!tttrExists)
            {
                // The new link is created with the test's DBInfo, not the report's, and is saved
                // without an explicit Revision.
                TissueTestReportTissueTest tttr = new TissueTestReportTissueTest(tissueTest.DBInfo);
                tttr.TissueTestID = tissueTest.TissueTestID;
                tttr.TissueTestReportID = tissueTestReport.TissueTestReportID;
                tttr.Save();

                retVal = tttr;
            }

            return retVal;
        }
    }

    /// <summary>
    /// Registered under the plural object name used in revisions.
    /// </summary>
    [Attribute_SyncObjectName_Revision("tissuetestreports")]
    public class TissueTestReport_Sync : IObj_Sync
    {
        public TissueTestReport_Sync()
        {
            this.ObjectName = "tissuetestreport";
            this.ObjectNamePlural = "tissuetestreports";

            // LatestVersion 1 matches the Obj_TissueTestReport_V1 shape that ToSyncObject
            // produces.
            this.LatestVersion = 1;
        }

        /// <summary>
        /// Loads the report for revision.RowID and also sets its ID from the revision, so the sync
        /// object carries the revision's row ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            CropRecordsClientDB.TissueTestReport retVal = new CropRecordsClientDB.TissueTestReport(revision.DBInfo, revision.RowID);
            retVal.TissueTestReportID = revision.RowID;

            return ToSyncObject(retVal, revision);
        }

        /// <summary>
        /// Returns the V1 sync object, or null if an exception is thrown while building it. The
        /// empty catch logs nothing, so callers must handle null.
        /// </summary>
        public object ToSyncObject(CropRecordsClientDB.TissueTestReport tissuetestreport, Revision revision)
        {
            object retVal = null;
            try
            {
                CropRecordsPCL.Sync.Obj_TissueTestReport_V1 obj_TissueTestReport = new CropRecordsPCL.Sync.Obj_TissueTestReport_V1();
                obj_TissueTestReport.TissueTestReportID = tissuetestreport.TissueTestReportID;
                // If either flag is set, the result is a delete marker carrying only the ID.
                // Example: a live revision for a row already marked deleted still sends only the
                // ID.
                if ((!tissuetestreport.Deleted) && (!revision.Deleted))
                {
                    obj_TissueTestReport.FarmContactID = tissuetestreport.FarmContactID;
                    obj_TissueTestReport.ReportDataJSON = tissuetestreport.ReportDataJSON;
                    obj_TissueTestReport.Description = tissuetestreport.Description;
                    obj_TissueTestReport.ReportDataVersion = tissuetestreport.ReportDataVersion;
                    obj_TissueTestReport.FarmID = tissuetestreport.FarmID;
                    // ReportDate is copied as stored, with no change to its DateTimeKind.
                    obj_TissueTestReport.ReportDate = tissuetestreport.ReportDate;
                }
                retVal = obj_TissueTestReport;

            }
            catch
            {
            }
            return retVal;
        }
    }
}
