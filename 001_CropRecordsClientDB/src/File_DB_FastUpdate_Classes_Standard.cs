/*
 * Holds two row types for the variable-rate map report tables in a SQLite database. The
 * fast-update prescription row writes all eight of its columns with one INSERT OR REPLACE through
 * a command kept in a shared CommandWrapperSQLite, so a caller can build the command once and
 * rebind values for many rows. The prescription group row is a BaseRow that loads, saves and
 * soft-deletes itself, opening a new connection for each statement. Most of its statements run
 * under a lock on the DatabaseLocker type. Saving first looks the ID up, then takes the update or
 * insert path, and either path may add a revision before writing.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Field-only prescription row that writes itself in a single statement. Comparison looks only
    /// at TableName, so rows of the same table compare equal.
    /// </summary>
    public class VariableRateMapReportPrescription_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Defaults to the prescription table; FastInsert2 splices it into the SQL text, and
        /// CompareTo orders by it.
        /// </summary>
        public string TableName { get; set; } = C.TABLE_VARIABLERATEMAPREPORTPRESCRIPTION;

        /// <summary>
        /// Primary key, bound as parameter index 0 and returned by UniqueRowID. FastInsert2 never
        /// generates an ID, so Guid.Empty is written as it stands.
        /// </summary>
        public Guid VariableRateMapReportPrescriptionID = Guid.Empty;
        public Guid VariableRateMapReportID = Guid.Empty;
        public Guid VariableRatePrescriptionID = Guid.Empty;
        /// <summary>
        /// No default is set here, so it stays 0 unless the caller assigns it.
        /// </summary>
        public long SortOrder;
        public string SoilAnalysisVersion = "";
        public string SoilAnalysisJSON = "";
        /// <summary>
        /// Written to the database as the integer 1 or 0.
        /// </summary>
        public bool Deleted;

        /// <summary>
        /// Bound last, as parameter index 7.
        /// </summary>
        public Guid VariableRateMapReportPrescriptionGroupID = Guid.Empty;

        //UniqueRowID returns the unique identifier of the row
        public Guid UniqueRowID
        {
            get
            {
                return VariableRateMapReportPrescriptionID;
            }
        }

        /// <summary>
        /// Writes this row with INSERT OR REPLACE, so a row that clashes on a key is replaced
        /// instead of rejected. With ReuseCommand false, the wrapper's Cmd1 is rebuilt with eight
        /// named parameters. With true, the existing Cmd1 and its parameters are used as they are.
        /// A call with false must therefore come first on the same wrapper; otherwise c is null and
        /// the parameter access below throws.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is any other ICommandWrapper
            // implementation.
            CommandWrapperSQLite w = (CommandWrapperSQLite)commandWrapper;


            SQLiteCommand c = w.Cmd1;

            if (!ReuseCommand)
            {
                if (w.Cmd1 == null)
                {
                    w.Cmd1 = w.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one is created, so earlier
                    // parameter bindings are dropped with it.
                    w.Cmd1.Dispose();
                    w.Cmd1 = w.Connection.CreateCommand();
                }
                c = w.Cmd1;

                c.Parameters.Clear();

                // The column list and the VALUES list must stay in the same order, because the
                // values below are bound by position and not by name.
                string strsql = "INSERT OR REPLACE INTO " + TableName + " (" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + "," + C.FIELD_DELETED + "," + C.FIELD_VARIABLERATEPRESCRIPTIONID + "," + C.FIELD_SORTORDER + "," + C.FIELD_SOILANALYSISVERSION + "," + C.FIELD_SOILANALYSISJSON + "," + C.FIELD_VARIABLERATEMAPREPORTID + "," + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + ") VALUES " +
                "(@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID + ",@" + C.FIELD_DELETED + ",@" + C.FIELD_VARIABLERATEPRESCRIPTIONID + ",@" + C.FIELD_SORTORDER
                + ",@" + C.FIELD_SOILANALYSISVERSION + ",@" + C.FIELD_SOILANALYSISJSON + ",@" + C.FIELD_VARIABLERATEMAPREPORTID + ",@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + ");";


                c.CommandText = strsql;

                SQLiteParameter p1 = c.CreateParameter();
                SQLiteParameter p2 = c.CreateParameter();
                SQLiteParameter p3 = c.CreateParameter();
                SQLiteParameter p4 = c.CreateParameter();
                SQLiteParameter p5 = c.CreateParameter();
                SQLiteParameter p6 = c.CreateParameter();
                SQLiteParameter p7 = c.CreateParameter();
                SQLiteParameter p8 = c.CreateParameter();

                p1.ParameterName = "@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID;
                p2.ParameterName = "@" + C.FIELD_DELETED;
                p3.ParameterName = "@" + C.FIELD_VARIABLERATEPRESCRIPTIONID;
                p4.ParameterName = "@" + C.FIELD_SORTORDER;

                p5.ParameterName = "@" + C.FIELD_SOILANALYSISVERSION;
                p6.ParameterName = "@" + C.FIELD_SOILANALYSISJSON;
                p7.ParameterName = "@" + C.FIELD_VARIABLERATEMAPREPORTID;

                p8.ParameterName = "@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID;



                // The add order fixes the indexes 0 to 7 used when binding below. Adding, removing
                // or moving a column means changing the SQL, these adds and the index bindings
                // together.
                c.Parameters.Add(p1);
                c.Parameters.Add(p2);
                c.Parameters.Add(p3);
                c.Parameters.Add(p4);

                c.Parameters.Add(p5);
                c.Parameters.Add(p6);
                c.Parameters.Add(p7);

                c.Parameters.Add(p8);
            }

            // Values are rebound by index on every call, whether the command is reused or not.
            // Example: a second call with ReuseCommand true puts this row's ID into index 0 and
            // executes again without rebuilding the SQL.
            c.Parameters[0].Value = VariableRateMapReportPrescriptionID;
            long ldeleted = (Deleted == true) ? 1 : 0;
            c.Parameters[1].Value = ldeleted; 





            c.Parameters[2].Value = VariableRatePrescriptionID;
            c.Parameters[3].Value = SortOrder;
            c.Parameters[4].Value = SoilAnalysisVersion;
            c.Parameters[5].Value = SoilAnalysisJSON;
            c.Parameters[6].Value = VariableRateMapReportID;
            c.Parameters[7].Value = VariableRateMapReportPrescriptionGroupID;

            // Runs on w.Connection as given; this method neither opens nor closes that connection.
            c.ExecuteNonQuery();

        }
        /// <summary>
        /// Orders rows by TableName alone using StringLogicalComparer. Key values play no part, so
        /// a sort groups rows by table but gives no defined order inside a table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }




    /// <summary>
    /// Group row holding its own ID, the owning report ID and a file name. It also uses inherited
    /// BaseRow members such as Deleted, ExistsInDatabase and the revision calls.
    /// </summary>
    public class VariableRateMapReportPrescriptionGroup : BaseRow, IVariableRateMapReportPrescriptionGroupProperties
    {
        public Guid VariableRateMapReportPrescriptionGroupID { get; set; } = Guid.Empty;
        public Guid VariableRateMapReportID { get; set; } = Guid.Empty;
        public string Filename { get; set; } = String.Empty; //50 characters


        public override Guid RowID()
        {
            return VariableRateMapReportPrescriptionGroupID;
        }


        /// <summary>
        /// Builds an empty group; there is no database access until Load or Save is called.
        /// </summary>
        public VariableRateMapReportPrescriptionGroup(DBInfo dbinfo)
        {
            init();


            DBInfo = dbinfo;

        }
        /// <summary>
        /// Builds the object and loads it in one step. When no row matches, the object still
        /// carries the requested ID (see Load).
        /// </summary>
        public VariableRateMapReportPrescriptionGroup(DBInfo dbinfo, Guid variableRateMapReportPrescriptionGroupId)
        {
            init();

            DBInfo = dbinfo;

            Load(variableRateMapReportPrescriptionGroupId);

        }
        /// <summary>
        /// Sets TableName, which every SQL string here splices in, and ObjectName. Both
        /// constructors call it before anything else.
        /// </summary>
        private void init()
        {
            TableName = C.TABLE_VARIABLERATEMAPREPORTPRESCRIPTIONGROUP;
            ObjectName = C.OBJECT_VARIABLERATEMAPREPORTPRESCRIPTIONGROUP;
        }


        /// <summary>
        /// Re-reads the row using the current ID. If the row is gone, the fields are cleared but
        /// the ID is kept.
        /// </summary>
        public bool Reload()
        {

            return Load(VariableRateMapReportPrescriptionGroupID);
        }

        /// <summary>
        /// Sets the ID first, then reads the first matching row under the DatabaseLocker lock;
        /// Guid.Empty skips the query. On any miss, Clear wipes the fields and the requested ID is
        /// put back, so the object is ready to be inserted under that ID. Example: Load(g) for an
        /// unsaved g returns false and leaves ID g with ExistsInDatabase false; a later Save then
        /// inserts g.
        /// </summary>
        public bool Load(Guid variableRateMapReportPrescriptionGroupIdToLoad)
        {
            VariableRateMapReportPrescriptionGroupID = variableRateMapReportPrescriptionGroupIdToLoad;
            bool ret = false;
            if (variableRateMapReportPrescriptionGroupIdToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string strsql = "SELECT * FROM " + TableName + " WHERE " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID;
                    using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                        {
                            cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID, variableRateMapReportPrescriptionGroupIdToLoad);
                            using (System.Data.DataTable dt = new System.Data.DataTable())
                            {
                                using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow datarow = dt.Rows[0];

                                        ret = LoadFromDataRow(datarow);
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }

            if (ret == false)
            {
                Clear();

                VariableRateMapReportPrescriptionGroupID = variableRateMapReportPrescriptionGroupIdToLoad;
            }

            return ret;
        }

        /// <summary>
        /// Copies the columns by name with direct casts, so a NULL or differently typed column
        /// throws InvalidCastException instead of returning false. Every path that completes
        /// returns true.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            VariableRateMapReportPrescriptionGroupID = (Guid)dr1[C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID];

            VariableRateMapReportID = (Guid)dr1[C.FIELD_VARIABLERATEMAPREPORTID];
            Filename = (string)dr1[C.FIELD_FILENAME];

            long lDeleted = (long)dr1[C.FIELD_DELETED];
            Deleted = lDeleted != 0;

            ExistsInDatabase = true;

            return true;
        }


        /// <summary>
        /// Resets the ID, the report ID, the file name and ExistsInDatabase.
        /// </summary>
        private void Clear()
        {
            VariableRateMapReportPrescriptionGroupID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            Filename = string.Empty;
            ExistsInDatabase = false;
        }



        /// <summary>
        /// The revision argument is not read. This overload saves without adding a revision, while
        /// Save() adds one.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Assigns a new GUID when the ID is empty, then looks for an existing row with that ID to
        /// choose between update and insert. The lookup and the write each take the lock
        /// separately.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {

            if (VariableRateMapReportPrescriptionGroupID == Guid.Empty)
            {
                VariableRateMapReportPrescriptionGroupID = Guid.NewGuid();
            }

            bool saved = false;
            lock (typeof(DatabaseLocker))
            {



                string strsql = "Select " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + " From " + TableName + " WHERE " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID;


                using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID, VariableRateMapReportPrescriptionGroupID);

                        using (System.Data.DataTable dt = new System.Data.DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    saved = true;
                                }

                            }
                        }
                    }
                    cn.Close();
                }
            }


            if (saved)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }

        }
        /// <summary>
        /// NewRevision runs before the UPDATE, so it happens even if the statement then throws.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {


            if (AddRevision)
            {

                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Rewrites the report ID, the file name and the deleted flag; the ID itself
                // appears only in the WHERE clause.
                string strsql = "UPDATE " + TableName + " SET " +
                    C.FIELD_VARIABLERATEMAPREPORTID + "=@" + C.FIELD_VARIABLERATEMAPREPORTID +
                      "," + C.FIELD_FILENAME + "=@" + C.FIELD_FILENAME + "," + C.FIELD_DELETED + "=@" + C.FIELD_DELETED +
                  " WHERE " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + ";";


                using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                    {
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID, VariableRateMapReportPrescriptionGroupID);

                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTID, VariableRateMapReportID);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_FILENAME, Filename);
                        long ldeleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@" + C.FIELD_DELETED, ldeleted);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Uses a plain INSERT, not INSERT OR REPLACE, so it depends on SaveObject having found no
        /// row with this ID.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {

            if (AddRevision)
            {

                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {



                string strsql = "INSERT INTO " + TableName + " (" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + "," + C.FIELD_VARIABLERATEMAPREPORTID + "," + C.FIELD_FILENAME + "," + C.FIELD_DELETED + ") " +
                    "VALUES (@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + ",@" + C.FIELD_VARIABLERATEMAPREPORTID + ",@" + C.FIELD_FILENAME + ",@" + C.FIELD_DELETED + ");";


                using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                    {
                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID, VariableRateMapReportPrescriptionGroupID);

                        cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTID, VariableRateMapReportID);
                        cmd.Parameters.AddWithValue("@" + C.FIELD_FILENAME, Filename);
                        long ldeleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@" + C.FIELD_DELETED, ldeleted);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }

                ExistsInDatabase = true;
            }
        }


        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Soft delete: sets the deleted column to 1 and keeps the row. Clear then empties the ID,
        /// so a later Save on this object generates a new GUID and inserts a new row instead of
        /// touching the deleted one.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {

                NewDeletedRevision();
            }

            string strsql = "UPDATE " + TableName + " SET " + C.FIELD_DELETED + "=1 WHERE " + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID + "=@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID;
            using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
            {
                cn.Open();
                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strsql, cn))
                {
                    cmd.Parameters.AddWithValue("@" + C.FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID, VariableRateMapReportPrescriptionGroupID);

                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }

            Clear();

            // Set after Clear so the object reports itself as deleted; Clear does not touch this
            // flag.
            Deleted = true;
        }



    }
}
