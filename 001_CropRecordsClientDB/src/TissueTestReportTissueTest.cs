/*
 * Maps one row of the tissuetestreporttissuetests table, which pairs a tissue test report with a
 * tissue test, onto an object that can load, save and soft-delete itself in SQLite. Each operation
 * opens its own connection from DBInfo.ConnectionString. Saving checks whether the id already
 * exists and then updates or inserts. The public Save and Delete add a revision first, while the
 * sync path writes without one. ExistsInDatabase and Deleted are kept in step with what was last
 * read or written.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class TissueTestReportTissueTest : BaseRow, ITissueTestReportTissueTest
    {
        Logger logger = LogManager.GetCurrentClassLogger();
        public Guid TissueTestReportTissueTestID { get; set; } = Guid.Empty;
        public Guid TissueTestReportID { get; set; } = Guid.Empty;
        public Guid TissueTestID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each read builds a new TissueTest from DBInfo and TissueTestID, so edits to a returned
        /// instance are not kept here. The setter copies only the id and needs a non-null value.
        /// </summary>
        public TissueTest TissueTest { get { return new TissueTest(DBInfo, TissueTestID); } set { this.TissueTestID = value.TissueTestID; } }

        /// <summary>
        /// Reports the pairing's own id, not the report id or the test id, as the row key.
        /// </summary>
        public override Guid RowID()
        {
            return this.TissueTestReportTissueTestID;
        }

        /// <summary>
        /// Creates an empty, unsaved row; Save will give it a new id.
        /// </summary>
        public TissueTestReportTissueTest(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads immediately; if no row matches, the object ends up cleared with an empty id.
        /// </summary>
        public TissueTestReportTissueTest(DBInfo dbinfo, Guid TissueTestReportTissueTestID)
        {
            init();
            DBInfo = dbinfo;
            Load(TissueTestReportTissueTestID);
        }
        private void init()
        {
            this.TableName = "tissuetestreporttissuetests";
            this.ObjectName = "tissuetestreporttissuetest";
        }

        /// <summary>
        /// Sets the id, queries one row by it and copies the report id, the test id and the deleted
        /// flag. Returns true only when a row was found.
        /// </summary>
        public bool Load(Guid TissueTestReportTissueTestIDToLoad)
        {
            this.TissueTestReportTissueTestID = TissueTestReportTissueTestIDToLoad;
            bool retval = false;
            try
            {
                // An empty id skips the query and falls through to Clear.
                if (TissueTestReportTissueTestIDToLoad != Guid.Empty)
                {
                    string cmdtxt = "SELECT * FROM tissuetestreporttissuetests WHERE tissuetestreporttissuetestid=@tissuetestreporttissuetestid";

                    using (var cmd = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cmd.Open();

                        using (var command = new SQLiteCommand(cmdtxt, cmd))
                        {
                            command.Parameters.AddWithValue("@tissuetestreporttissuetestid", TissueTestReportTissueTestIDToLoad);
                            using (DataTable dataTable = new DataTable())
                            {
                                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                                {
                                    adapter.Fill(dataTable);

                                    if (dataTable != null && dataTable.Rows.Count > 0)
                                    {
                                        DataRow dataRow = dataTable.Rows[0];
                                        // The casts need the columns to hold Guid values; any
                                        // other type throws, and the catch logs it before false is
                                        // returned.
                                        TissueTestReportID = (Guid)dataRow["tissuetestreportid"];
                                        TissueTestID = (Guid)dataRow["tissuetestid"];

                                        // deleted comes back as Int64, and any nonzero value reads
                                        // as deleted.
                                        long tempversion = (Int64)dataRow["deleted"];
                                        Deleted = tempversion != 0;

                                        retval = true;
                                        ExistsInDatabase = true;
                                    }

                                }
                            }
                        }
                        cmd.Close();
                    }
                }
                // Clear also resets the id assigned at the start, so a failed load leaves
                // TissueTestReportTissueTestID empty.
                if (retval == false)
                {
                    Clear();
                }
            }
            catch (System.Exception e)
            {
                // An exception skips Clear, so fields set before it stay in place while false is
                // returned.
                logger.Error(e.ToString());
            }
            return retval;
        }

        /// <summary>
        /// Resets the three ids and both flags, which marks the object as not stored.
        /// </summary>
        void Clear()
        {
            TissueTestReportTissueTestID = Guid.Empty;
            TissueTestReportID = Guid.Empty;
            TissueTestID = Guid.Empty;

            Deleted = false;
            ExistsInDatabase = false;
        }


        /// <summary>
        /// With AddRevision false no revision is created; the existence check and the
        /// update-or-insert still run as in Save().
        /// </summary>
        public bool Save(Revision revision) //Used For Sync Updates
        {
            return SaveObject(false); //Revision is added separately, but using the same revisionID as this row.
        }

        /// <summary>
        /// Creates a revision before writing, through UpdateSaved or InsertNew.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Exceptions here are logged and rethrown, whereas UpdateSaved and InsertNew catch their
        /// own and return false.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            var retval = false;
            try
            {
                // A new row gets its id here, so the existence check below finds nothing and the
                // insert path runs.
                if (TissueTestReportTissueTestID == Guid.Empty)
                {
                    TissueTestReportTissueTestID = Guid.NewGuid();
                }

                bool recordexists = false;
                string cmdtxt = "Select tissuetestreporttissuetestid From tissuetestreporttissuetests WHERE tissuetestreporttissuetestid=@tissuetestreporttissuetestid";
                using (var cmd = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cmd.Open();

                    using (var command = new SQLiteCommand(cmdtxt, cmd))
                    {
                        command.Parameters.AddWithValue("@tissuetestreporttissuetestid", TissueTestReportTissueTestID);
                        using (DataTable dataTable = new DataTable())
                        {
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                            {
                                adapter.Fill(dataTable);

                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    recordexists = true;
                                }

                                // The choice rests only on whether the id is present in the table,
                                // not on ExistsInDatabase.
                                if (recordexists == true)
                                {
                                    retval = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    retval = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    cmd.Close();
                }
            }
            catch (System.Exception e)
            {
                logger.Error(e.ToString());
                retval = false;
                throw;
            }
            return retval;
        }
        /// <summary>
        /// NewRevision runs before the UPDATE, so it happens even if the write then fails.
        /// </summary>
        private bool UpdateSaved(bool AddRevision) //Used for updates
        {
            var retval = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                // Rewrites both foreign ids and the deleted flag. An id that is missing updates
                // zero rows and still counts as success.
                string cmdtxt = "UPDATE tissuetestreporttissuetests SET tissuetestreportid=@tissuetestreportid,tissuetestid=@tissuetestid,deleted=@deleted " +
                    " WHERE tissuetestreporttissuetestid=@tissuetestreporttissuetestid;";

                using (var cmd = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cmd.Open();

                    using (var command = new SQLiteCommand(cmdtxt, cmd))
                    {
                        command.Parameters.AddWithValue("@tissuetestreportid", TissueTestReportID);
                        command.Parameters.AddWithValue("@tissuetestid", TissueTestID);
                        // Deleted is stored as 1 or 0 to fit the INTEGER column.
                        long tempfordb = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", tempfordb);
                        command.Parameters.AddWithValue("@tissuetestreporttissuetestid", TissueTestReportTissueTestID);

                        command.ExecuteNonQuery();
                    }
                    cmd.Close();
                }

                this.ExistsInDatabase = true;
                retval = true;
            }
            catch (System.Exception e)
            {
                logger.Error("TissueTestReportTissueTest UpdateSaved Failed: " + e.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// A plain INSERT, so a duplicate id raises a constraint error, which is logged and turned
        /// into false.
        /// </summary>
        private bool InsertNew(bool AddRevision) //Used for inserts
        {
            var retval = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string cmdtxt = "INSERT INTO tissuetestreporttissuetests " +
                    "(tissuetestreporttissuetestid,deleted,tissuetestid,tissuetestreportid) " +
                "VALUES (@tissuetestreporttissuetestid,@deleted,@tissuetestid,@tissuetestreportid);";
                using (var cmd = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cmd.Open();

                    using (var command = new SQLiteCommand(cmdtxt, cmd))
                    {
                        command.Parameters.AddWithValue("@tissuetestreportid", TissueTestReportID);
                        command.Parameters.AddWithValue("@tissuetestid", TissueTestID);
                        long tempfordb = Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", tempfordb);
                        command.Parameters.AddWithValue("@tissuetestreporttissuetestid", TissueTestReportTissueTestID);

                        command.ExecuteNonQuery();
                    }
                    cmd.Close();
                }

                this.ExistsInDatabase = true;
                retval = true;
            }
            catch (System.Exception e)
            {
                logger.Error("TissueTestReportTissueTest InsertNew Failed:" + e.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Public deletions always record a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted set to 1, and the local Deleted
        /// flag follows on success.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool retval = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                DateTime ts = DateTime.Now.ToUniversalTime();

                // Other columns are left untouched, so the pairing can still be read with Load.
                string cmdtxt = "Update tissuetestreporttissuetests set deleted=1 WHERE tissuetestreporttissuetestid=@tissuetestreporttissuetestid";

                using (var cmd = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cmd.Open();

                    using (var command = new SQLiteCommand(cmdtxt, cmd))
                    {
                        command.Parameters.AddWithValue("@tissuetestreporttissuetestid", TissueTestReportTissueTestID);
                        command.ExecuteNonQuery();
                    }
                    cmd.Close();
                }

                this.Deleted = true;
                retval = true;
            }
            catch (System.Exception e)
            {
                logger.Error("TissueTestReportTissueTest Delete Failed: " + e.ToString());
                retval = false;
            }
            return retval;
        }

    }
}
