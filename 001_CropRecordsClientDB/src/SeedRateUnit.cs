/*
 * Represents one seed rate unit row and loads, inserts, updates and soft-deletes it in the
 * seedrateunits table. SaveObject always queries for the ID, then routes to UpdateSaved or
 * InsertNew, which may first record a revision and, after writing, raise SeedRateUnit_Changed on
 * DBInfo.CREventSource when one is set. IDs are bound as Guid values in every query here.
 * SortOrder holds a user-set position, while CompareTo orders by the Unit text.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SQLite;


using CropRecordsClientDB_Standard.Database.SQLiteWrapper;


namespace CropRecordsClientDB
{
    public class SeedRateUnit : BaseRow, IComparable<SeedRateUnit>, CropRecordsPCL.Models.ISeedRateUnit
    {
        #region Properties

        public override Guid RowID()
        {
            return SeedRateUnitID;

        }

        public Guid SeedRateUnitID { get; set; } = Guid.Empty;

        public string UnitOf { get; set; } = "";
        public string UnitPer { get; set; } = "";
        public string Unit { get; set; } = "";

        /// <summary>
        /// Seeded with the current tick count, so a unit made later starts with a larger value than
        /// one made earlier.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.Now.Ticks;

        #endregion Properties

        public SeedRateUnit(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// If the ID is not found every field is reset, including SeedRateUnitID, which ends up as
        /// Guid.Empty.
        /// </summary>
        public SeedRateUnit(DBInfo dbinfo, Guid SeedRateUnitID)
        {
            init();
            DBInfo = dbinfo;
            Load(SeedRateUnitID);
        }

        /// <summary>
        /// Initialize table name and object name
        /// </summary>
        private void init()
        {
            TableName = "seedrateunits";
            ObjectName = "seedrateunit";
        }

        #region Operations

        public void Save()
        {
            SaveObject(true);
        }

        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Unlike the load path, existence is always checked with a query; ExistsInDatabase is not
        /// consulted.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (SeedRateUnitID == Guid.Empty)
            {
                SeedRateUnitID = Guid.NewGuid();
            }
            Boolean Exists = false;
            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {

                string qry = "Select seedrateunitid From seedrateunits WHERE seedrateunitid=@seedrateunitid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(qry, connection))
                    {
                        connection.Open();
                        // The Guid is bound as a Guid, the same as in Load, UpdateSaved,
                        // InsertNew, Delete and FastInsert2; these need to stay consistent for
                        // rows to match.
                        cmd.Parameters.AddWithValue("@seedrateunitid", SeedRateUnitID);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();

                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Exists = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }
            if (Exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Load row from database
        /// </summary>
        /// <returns>Returns true if loaded false if not found.</returns>
        public Boolean Load(Guid SeedRateUnitIDToLoad)
        {
            Boolean status = false;

            // Guid.Empty skips the query and falls through to clearing.
            if (SeedRateUnitIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
                {

                    string qry = "SELECT * FROM seedrateunits WHERE seedrateunitid=@seedrateunitid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(qry, connection))
                        {
                            cmd.Parameters.AddWithValue("@seedrateunitid", SeedRateUnitIDToLoad);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();

                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    SeedRateUnitID = SeedRateUnitIDToLoad;


                                    // sortorder and deleted must come back as Int64 or the cast
                                    // throws.
                                    SortOrder = (Int64)dr["sortorder"];



                                    UnitOf = dr["unitof"].ToString();
                                    UnitPer = dr["unitper"].ToString();
                                    // The Unit property maps to the seedrateunit column.
                                    Unit = dr["seedrateunit"].ToString();
                                    Int64 Delval = (Int64)dr["deleted"];
                                    // Nonzero means deleted.
                                    Deleted = Delval == 0 ? false : true;
                                    status = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            // A missing row leaves the object fully reset, ID included.
            if (!status)
            {
                ClearObject();  // clear all members to their default values
            }
            return status;
        }


        /// <summary>
        /// Update
        /// </summary>
        private void UpdateSaved(Boolean AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }



            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                Int64 DelVal;
                // The ID is only used in WHERE; an UPDATE that matches no row changes nothing and
                // still raises the Update event below.
                string sqlexecute = "UPDATE seedrateunits SET seedrateunit=@seedrateunit,unitof=@unitof,unitper=@unitper,sortorder=@sortorder,deleted=@deleted " +
                                    " WHERE seedrateunitid=@seedrateunitid;";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sqlexecute, connection))
                    {
                        cmd.Parameters.AddWithValue("@seedrateunit", Unit);
                        cmd.Parameters.AddWithValue("@unitof", UnitOf);
                        cmd.Parameters.AddWithValue("@unitper", UnitPer);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@seedrateunitid", SeedRateUnitID);
                        // Stored as 1 or 0.
                        DelVal = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", DelVal);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // Raise the SeedRateUnit_Changed event

                if (DBInfo.CREventSource != null)
                {
                    // Raised while the lock is still held, so handlers run inside it.
                    DBInfo.CREventSource.SeedRateUnit_Changed(SeedRateUnitID, CREventTypeVerb.Update);
                }


            }

        }

        /// <summary>
        /// Insert
        /// </summary>
        private void InsertNew(Boolean AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                Int64 DelVal;
                string sqlexecute = "INSERT INTO seedrateunits (seedrateunitid,seedrateunit,unitof,unitper,sortorder,deleted) " +
                                    "VALUES (@seedrateunitid,@seedrateunit,@unitof,@unitper,@sortorder,@deleted);";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sqlexecute, connection))
                    {
                        cmd.Parameters.AddWithValue("@seedrateunit", Unit);
                        cmd.Parameters.AddWithValue("@unitof", UnitOf);
                        cmd.Parameters.AddWithValue("@unitper", UnitPer);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@seedrateunitid", SeedRateUnitID);
                        DelVal = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", DelVal);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // Raise the SeedRateUnit_Changed event

                if (DBInfo.CREventSource != null)
                {
                    // Same as the update path, but with the Create verb.
                    DBInfo.CREventSource.SeedRateUnit_Changed(SeedRateUnitID, CREventTypeVerb.Create);
                }

            }

        }

        private void ClearObject()
        {

            SeedRateUnitID = Guid.Empty;
            // Reset to the current tick count, not zero, just as for a new object.
            SortOrder = DateTime.Now.Ticks;



            UnitOf = "";
            UnitPer = "";
            Unit = "";

            Deleted = false;
            ExistsInDatabase = false;
        }



        /// <summary>
        /// Mark the record as deleted. Nothing happens if the record does not exist already
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        public void Delete(Boolean AddRevision)
        {

            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // Captured first because ClearObject, called inside the lock, resets SeedRateUnitID
            // before the event is raised.
            Guid deletedSeedRateUnitID = SeedRateUnitID;

            lock (typeof(DatabaseLocker)) // Ensure All Database Accesses lock on the same DatabaseLocked object
            {
                string update = "Update seedrateunits set deleted=1 WHERE seedrateunitid=@seedrateunitid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(update, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@seedrateunitid", SeedRateUnitID);
                        cmd.ExecuteNonQuery();
                        // Fields are reset right after the UPDATE, so afterwards only Deleted
                        // remains set on this object.
                        ClearObject();
                    }
                    connection.Close();
                }
            }

            // Set after ClearObject, which would otherwise put it back to false.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.SeedRateUnit_Changed(deletedSeedRateUnitID, CREventTypeVerb.Destroy);
            }
        }

        /// <summary>
        /// Enable sorting by data grid
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(SeedRateUnit other)
        {


            // Orders by the Unit text only; SortOrder plays no part.
            return this.Unit.CompareTo(other.Unit);

        }

        #endregion Operations

    }
}
