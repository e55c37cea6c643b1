/*
 * Maps one row of the farmcontactroles SQLite table to an object that loads, saves and
 * soft-deletes itself. Each database step opens its own connection inside a lock on
 * typeof(DatabaseLocker). Saving first checks whether the row's ID is already in the table, then
 * runs either an UPDATE or an INSERT. Delete sets the deleted flag to 1 instead of removing the
 * row. After each write, if DBInfo has an event source, it is told the farm, role and contact IDs
 * and whether the change was a create, update or destroy.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FarmContactRole : BaseRow, IFarmContactRole, IFarmContactRoleProperties
    {
        /// <summary>
        /// Gives the base row's generic code this role's own key.
        /// </summary>
        public override Guid RowID()
        {
            return FarmContactRoleID;
        }

        #region "Ref Properties"
        /// <summary>
        /// Builds a fresh FarmContact from FarmContactID on every read instead of caching one, so
        /// the methods below read it once into a local or a captured value.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(DBInfo, this.FarmContactID);
            }
        }
   
        #endregion

        #region "Properties"
		/// <summary>
		/// Guid.Empty marks a role that has not been saved yet; SaveObject replaces it with a new
		/// Guid.
		/// </summary>
		public Guid FarmContactRoleID { get; set; } = Guid.Empty;
		public Guid FarmContactID { get; set; } = Guid.Empty;
		public string Role { get; set; } = "";
		public string Cellular { get; set; } = "";
		public string Email { get; set; } = "";
        #endregion


        #region "Constructors"
        /// <summary>
        /// Creates an empty, unsaved role bound to the given database without running any query.
        /// </summary>
        public FarmContactRole(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row with this ID. If no such row exists, the object ends up cleared, with
        /// FarmContactRoleID set back to Guid.Empty.
        /// </summary>
        public FarmContactRole(DBInfo dbinfo, Guid FarmContactRoleID)
        {
            init();
            DBInfo = dbinfo;
            Load(FarmContactRoleID);
        }

        /// <summary>
        /// Sets the table and object names kept by the base row; both constructors call this before
        /// anything else.
        /// </summary>
        void init()
        {
            TableName = "farmcontactroles";
            ObjectName = "farmcontactrole";
        }

        public bool Reload()
        {
            return Load(FarmContactRoleID);
        }

        /// <summary>
        /// Returns true only when a row was found. For example, an ID that is not in the table
        /// yields zero rows, so loaded stays false and Clear() resets everything, including the ID
        /// just assigned, to Guid.Empty. Guid.Empty skips the query entirely and also ends in
        /// Clear().
        /// </summary>
        public bool Load(Guid FarmContactRoleIDToLoad)
        {
            FarmContactRoleID = FarmContactRoleIDToLoad;
            bool loaded = false;
            if (FarmContactRoleIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM farmcontactroles WHERE farmcontactroleid=@farmcontactroleid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@farmcontactroleid", FarmContactRoleIDToLoad);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        // Only the first returned row is read.
                                        DataRow dr = dt.Rows[0];
FarmContactID = (Guid)dr["farmcontactid"];
Role = dr["role"].ToString();
Cellular = dr["cellular"].ToString();
Email = dr["email"].ToString();
						

                                        // The deleted column is stored as an integer. Any nonzero
                                        // value reads as deleted.
                                        long deleted = (Int64)dr["deleted"];
                                        Deleted = (deleted == 0) ? false : true;
                                        loaded = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (!loaded)
            {
                Clear();
            }
            return loaded;
        }

        /// <summary>
        /// Resets every field, including the key, to the unsaved defaults and marks the object as
        /// not in the database.
        /// </summary>
        private void Clear()
        {
            FarmContactRoleID = Guid.Empty;
FarmContactID = Guid.Empty;
Role = "";
Cellular = "";
Email = "";
			Deleted = false;
            ExistsInDatabase = false;
        }

        #endregion "Constructors"

        #region "CRUD"
        /// <summary>
        /// Passes false, so no new revision is recorded here. The sync factory uses this overload
        /// after it has already built the revision itself.
        /// </summary>
        public void Save(Revision revision)
        {
            //save the defined revision
            SaveObject(false);
        }

        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Acts as an upsert: a SELECT on the key decides between UpdateSaved and InsertNew. The
        /// existence check and the write each take the lock separately.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // A newly generated Guid will almost surely not match any stored row, so a role's
            // first Save goes to InsertNew.
            if (FarmContactRoleID == Guid.Empty) { FarmContactRoleID = System.Guid.NewGuid(); }

            //check if this object already exists and update it if it does
            bool updated = false;
            lock (typeof(DatabaseLocker))
            {
                string sql = "Select farmcontactroleid From farmcontactroles WHERE farmcontactroleid=@farmcontactroleid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@farmcontactroleid", FarmContactRoleID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    updated = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            if (updated)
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
            // The revision is recorded before the row itself is written.
            if (AddRevision == true) { NewRevision(); }
            //update the existing object
            lock (typeof(DatabaseLocker))
            {
                string sql = @"UPDATE farmcontactroles SET farmcontactid=@farmcontactid,role=@role,cellular=@cellular,email=@email,deleted=@deleted " + 
@" WHERE farmcontactroleid=@farmcontactroleid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {

                        cmd.Parameters.AddWithValue("@role", Role);
cmd.Parameters.AddWithValue("@cellular", Cellular);
cmd.Parameters.AddWithValue("@email", Email);
cmd.Parameters.AddWithValue("@farmcontactroleid", FarmContactRoleID);
cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);

                        // Written as 1 or 0 to match how Load reads the column back.
                        long tmp = (Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", tmp);

						
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                // The farm ID for the event comes from the parent contact. The event is raised
                // only after the row is written and ExistsInDatabase is set.
                if (DBInfo.CREventSource != null)
                {
                    FarmContact farmcontact = FarmContact;
                    DBInfo.CREventSource.FarmContactRole_Changed(farmcontact.FarmID, FarmContactRoleID, FarmContactID, CREventTypeVerb.Update);
                }
            }
        }

        private void InsertNew(bool AddRevision)
        {
            if (AddRevision == true) { NewRevision(); }
            //object does not exist, add it...
            lock (typeof(DatabaseLocker))
            {
                string sql = @"INSERT INTO farmcontactroles (farmcontactroleid,farmcontactid,role,cellular,email,deleted) " + 
@"VALUES (@farmcontactroleid,@farmcontactid,@role,@cellular,@email,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@role", Role);
cmd.Parameters.AddWithValue("@cellular", Cellular);
cmd.Parameters.AddWithValue("@email", Email);
cmd.Parameters.AddWithValue("@farmcontactroleid", FarmContactRoleID);
cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);

                        long tmp = (Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", tmp);


                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    FarmContact farmcontact = FarmContact;
                    // Same event as the update path, but with the Create verb.
                    DBInfo.CREventSource.FarmContactRole_Changed(farmcontact.FarmID, FarmContactRoleID, FarmContactID, CREventTypeVerb.Create);
                }
            }
        }

        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Soft delete: it records a deleted revision when asked, writes deleted=1, clears the
        /// object and then raises a Destroy event.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision == true) { NewDeletedRevision(); }
            // These IDs are captured before the write because Clear() below resets the fields to
            // Guid.Empty, and the Destroy event still needs them.
            Guid thisFarmContactRoleID = FarmContactRoleID;
            Guid thisFarmContactID = FarmContactID;
            Guid thisFarmID = FarmContact.FarmID;

            //post the deletion to the database
            lock (typeof(DatabaseLocker))
            {
                // The row stays in the table, so a later Load of this ID still finds it, with
                // Deleted set to true.
                string sql = "UPDATE farmcontactroles SET deleted=1 WHERE farmcontactroleid=@farmcontactroleid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@farmcontactroleid", FarmContactRoleID);
                        cmd.ExecuteNonQuery();
                        Clear();
                    }
                    conn.Close();
                }
            }
            // Set after Clear(), which had reset Deleted to false, so the object ends up cleared
            // but still marked deleted.
            Deleted = true;


            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FarmContactRole_Changed(thisFarmID, thisFarmContactRoleID, thisFarmContactID, CREventTypeVerb.Destroy);
            }
        }
        #endregion "CRUD"
    }
}
