/*
 * Maps one row of the pricelistpermissions SQLite table to an object that links a price list to a
 * party, either a farm or a company as chosen by the PartyType string. The constructor that takes
 * an ID loads the row. Save first queries for the ID and then runs an UPDATE or an INSERT, and
 * Delete only sets the deleted flag. Save() and Delete() also request a revision through the base
 * row, while Save(Revision) writes without one; that is the path the received-sync handler uses
 * after filling every field. Every database step takes the same type lock and opens its own
 * connection.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class PriceListPermission : BaseRow, IPriceListPermission, IPriceListPermissionProperties
    {
        /// <summary>
        /// PriceListPermissionID - typeunrecognized
        /// </summary>
        public Guid PriceListPermissionID { get; set; } = Guid.Empty;

        /// <summary>
        /// PartyID - typeunrecognized
        /// </summary>
        public Guid PartyID { get; set; } = Guid.Empty;

        /// <summary>
        /// PriceListID - typeunrecognized
        /// </summary>
        public Guid PriceListID { get; set; } = Guid.Empty;

        /// <summary>
        /// Priority - typeunrecognized
        /// </summary>
        public long Priority { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Active - typeunrecognized
        /// </summary>
        public bool Active { get; set; } = true;

        /// <summary>
        /// PartyType - typeunrecognized
        /// </summary>
        public string PartyType { get; set; } = "";




        /// <summary>
        /// Reports the permission ID as this row's identifier to the base row.
        /// </summary>
        public override Guid RowID()
        {
            return PriceListPermissionID;
        }

        /// <summary>
        /// Each read builds a new Farm_Desktop from the database, and only when PartyType is
        /// exactly "Farm" (case-sensitive); otherwise it returns null. Setting a farm overwrites
        /// both PartyID and PartyType, so Company then reads as null. Setting null changes nothing.
        /// </summary>
        public Farm_Desktop Farm
        {
            get
            {
                if(PartyType == "Farm")
                {
                    return new Farm_Desktop(this.DBInfo, PartyID);
                }
                else
                {
                    return null;                   
                }
            }
            set
            {
                if (value != null)
                {
                    PartyID = value.FarmID;
                    PartyType = "Farm";
                }
            }
        }

        /// <summary>
        /// Mirrors Farm with the type string "Company"; the two are exclusive because they share
        /// PartyID and PartyType.
        /// </summary>
        public Company Company
        {
            get
            {
                if (PartyType == "Company")
                {
                    return new Company(this.DBInfo, PartyID);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
                {
                    PartyID = value.CompanyID;
                    PartyType = "Company";
                }
            }
        }

        /// <summary>
        /// Each read constructs a new PriceList from the current PriceListID with no caching;
        /// setting null leaves PriceListID unchanged.
        /// </summary>
        public PriceList PriceList
        {
            get
            {
                return new PriceList(this.DBInfo, PriceListID);
            }
            set
            {
                if (value != null)
                {
                    PriceListID = value.PriceListID;
                }
            }
        }

        #region Constructor




        /// <summary>
        /// Creates an object without touching the database. The fields keep their declared
        /// defaults, including a Priority taken from the current UTC tick count, and the ID stays
        /// empty until Save generates one.
        /// </summary>
        public PriceListPermission(DBInfo dbinfo)
        {
            init();            
            this.DBInfo = dbinfo;
        }




        /// <summary>
        /// If no row exists for this ID, the fields reset and the ID is kept, so a later Save
        /// inserts under that same ID. The received-sync handler relies on this to create or update
        /// with one call.
        /// </summary>
        public PriceListPermission(DBInfo dbinfo, Guid PriceListPermissionID)
        {
            init();            
            // DBInfo must be set before Load, which opens its connection from
            // DBInfo.ConnectionString.
            this.DBInfo = dbinfo;

            Load(PriceListPermissionID);
        }

        /// <summary>
        /// These are the same table and object names that PriceListPermission_Sync and the SQL in
        /// this class use.
        /// </summary>
        private void init()
        {
            TableName = "pricelistpermissions";
            ObjectName = "pricelistpermission";
        }

        #endregion


        /// <summary>
        /// Re-reads by the current ID and discards unsaved edits; if the row is gone, the fields
        /// reset but the ID is kept.
        /// </summary>
        public bool Reload()
        {
            return Load(this.PriceListPermissionID);
        }




        #region Load()


        /// <summary>
        /// Loads a PriceListPermission into the current object from the database
        /// </summary>
        /// <param name="PriceListPermissionIDToLoad">The PriceListPermissionID to Load from the database</param>
        /// <returns></returns>
        public bool Load(Guid PriceListPermissionIDToLoad)
        {
            bool rtn = false;

            // An empty ID skips the query and falls through to the reset below, which leaves the
            // ID empty so Save will generate a new one.
            if (PriceListPermissionIDToLoad != Guid.Empty)
            {
                // Serialises this query with every other block in the process that locks the same
                // DatabaseLocker type.
                lock (typeof(DatabaseLocker))
                {
                    string sql = @"SELECT * FROM pricelistpermissions WHERE pricelistpermissionid=@pricelistpermissionid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@pricelistpermissionid", PriceListPermissionIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                // Only the first matching row is read.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    PriceListPermissionID = PriceListPermissionIDToLoad;

                                    // These conversions throw if a column holds an unexpected
                                    // value: new Guid fails on a non-GUID string, and the Int64
                                    // unboxing fails on a null or non-integer value. The exception
                                    // leaves this method without reaching the reset below, so any
                                    // fields already assigned keep their new values.
                                    PartyID = new Guid(dr["partyid"].ToString());
                                    PriceListID = new Guid(dr["pricelistid"].ToString());
                                    Priority = (Int64)dr["priority"];
					                // Flags are stored as integers and only 1 reads as true, so 0,
					                // 2 or -1 all read as false.
					                Int64 y_Active = (Int64)dr["active"];
					                Active = (y_Active == 1) ? true : false;
                                    PartyType = dr["partytype"].ToString();
					                Int64 y_Deleted = (Int64)dr["deleted"];
					                Deleted = (y_Deleted == 1) ? true : false;
                                    ExistsInDatabase = true;
                                    rtn = true;
                                }
                            }
                        }

                        conn.Close();
                    }
                }
            }

            // ClearObject empties the ID as well, so the requested ID is put back afterwards;
            // Deleted is also reset to false on this path.
            if (rtn == false)
            {
                ClearObject();
                PriceListPermissionID = PriceListPermissionIDToLoad;
            }

            return rtn;
        }

        /// <summary>
        /// Restores the declared defaults, and Priority gets a fresh tick count, so two resets give
        /// different values. ExistsInDatabase is left as it was.
        /// </summary>
        private void ClearObject()
        {
            PriceListPermissionID = Guid.Empty;

            PartyID = Guid.Empty;
            PriceListID = Guid.Empty;
            Priority = DateTime.UtcNow.Ticks;
            Active = true;
            PartyType = "";
            Deleted = false;
        }





        #endregion



        #region Save



        /// <summary>
        /// This function Saves the PriceListPermission to the database but does NOT generate/insert a Revision object.
        /// This function will check to see if a PriceListPermissionID exists, and if not it will generate a new unique PriceListPermissionID.
        /// This function will check to see if the database already contains this particular PriceListPermissionID, to determine if this should be
        /// an Update or an Insert.
        /// </summary>
        public void Save(Revision revision)
        {
            // Writes with AddRevision false, so applying an incoming revision records no further
            // revision here.
            SaveObject(false);
        }

        /// <summary>
        /// This function Saves the PriceListPermission to the database, and Inserts a Revision object into the RevisionStore with the update.
        /// This function will check to see if a PriceListPermissionID exists, and if not it will generate a new unique PriceListPermissionID.
        /// This function will check to see if the database already contains this particular PriceListPermissionID, to determine if this should be
        /// an Update or an Insert.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }


        /// <summary>
        /// Example: a permission loaded for an ID that is not in the table keeps that ID, the
        /// lookup finds no row, and InsertNew writes the row under that ID.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // An object that never had an ID, or one cleared by Delete, gets a fresh GUID here, so
            // the save inserts a new row.
            if (PriceListPermissionID == Guid.Empty)
            {
                PriceListPermissionID = Guid.NewGuid();
            }

            bool blnExists = false;

            lock (typeof(DatabaseLocker))
            {
                string sql = @"Select pricelistpermissionid From pricelistpermissions WHERE pricelistpermissionid = @pricelistpermissionid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();

                        cmd.Parameters.AddWithValue("@pricelistpermissionid", PriceListPermissionID);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                blnExists = true;
                            }
                        }
                    }

                    conn.Close();
                }
            }

            if (blnExists == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }


        private void UpdateSaved(bool AddRevision)
        {
            // Save() passes true and Save(Revision) passes false, so only local saves request a
            // revision here, and they do so before the write.
            if (AddRevision == true)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Every column except the ID is overwritten from the current fields, so the update
                // replaces all of the row's values.
                string sql = @"UPDATE pricelistpermissions SET partyid=@partyid,pricelistid=@pricelistid,priority=@priority,active=@active,partytype=@partytype,deleted=@deleted WHERE pricelistpermissionid=@pricelistpermissionid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@partyid", PartyID);
                        cmd.Parameters.AddWithValue("@pricelistid", PriceListID);
                        cmd.Parameters.AddWithValue("@priority", Priority);
                        // Booleans are written as 0 or 1, which matches how Load reads them back.
                        Int64 y_Active = Active ? 1 : 0;
                        cmd.Parameters.AddWithValue("@active", y_Active);
                        cmd.Parameters.AddWithValue("@partytype", PartyType);
                        cmd.Parameters.AddWithValue("@pricelistpermissionid", PriceListPermissionID);
                        Int64 y_Deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", y_Deleted);

                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                // Set only after the write returns, so an exception from ExecuteNonQuery leaves it
                // unchanged.
                ExistsInDatabase = true;
            }
        }


        /// <summary>
        /// Binds the same parameters as UpdateSaved, but here the ID is a column value rather than
        /// the filter.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = @"INSERT INTO pricelistpermissions (pricelistpermissionid,deleted,partyid,pricelistid,priority,active,partytype) VALUES (@pricelistpermissionid,@deleted,@partyid,@pricelistid,@priority,@active,@partytype);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@partyid", PartyID);
                        cmd.Parameters.AddWithValue("@pricelistid", PriceListID);
                        cmd.Parameters.AddWithValue("@priority", Priority);
                        Int64 y_Active = Active ? 1 : 0;
                        cmd.Parameters.AddWithValue("@active", y_Active);
                        cmd.Parameters.AddWithValue("@partytype", PartyType);
                        cmd.Parameters.AddWithValue("@pricelistpermissionid", PriceListPermissionID);
                        Int64 y_Deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", y_Deleted);

                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }


        #endregion Save



        #region Delete



        /// <summary>
        /// This function Marks a PriceListPermission as Deleted in the database, and Inserts a Revision object into the RevisionStore with the update.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// This function Marks a PriceListPermission as Deleted in the database, and Inserts a Revision object only when AddRevision is true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            // Delete() passes true, which requests a deleted revision before the row is flagged.
            if (AddRevision == true)
            {
                NewDeletedRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Only the flag is set and the row stays in the table; an ID with no row updates
                // nothing and raises no error.
                string sql = @"Update pricelistpermissions set deleted = 1 WHERE pricelistpermissionid=@pricelistpermissionid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@pricelistpermissionid", PriceListPermissionID);
                        cmd.ExecuteNonQuery();

                        // Resets every field, including the ID, so after Delete the object no
                        // longer refers to the row, and a later Save would generate a new GUID and
                        // insert a separate row.
                        ClearObject();
                    }
                    conn.Close();
                }
            }

            // Set after the reset, which would otherwise leave Deleted false.
            this.Deleted = true;
        }



        #endregion




    }




}
