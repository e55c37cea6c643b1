/*
 * Stores one tissue-test field area as a row in the SQLite table tissuetestfieldareas. The class
 * can load that row by ID, save it as an insert or an update, and soft-delete it. SaveObject gives
 * the object a new Guid if it has none, checks whether a row with that ID exists, and then calls
 * UpdateSaved or InsertNew; both can record a revision first and then raise a change event through
 * DBInfo.CREventSource when one is set. Each operation opens and closes its own connection from
 * DBInfo.ConnectionString, logs any exception through NLog and returns false. DBInfo must be set
 * before Load or any save, which is why both constructors set it before loading.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    public partial class TissueTestFieldArea : BaseRow, ITissueTestFieldArea
    {
        /// <summary>
        /// Gives the base class the primary key as this row's identifier.
        /// </summary>
        public override Guid RowID()
        {
            return TissueTestFieldAreaID;
        }

        /// <summary>
        /// Stored as a 0/1 integer in the obsolete column; on load any nonzero value reads as true.
        /// </summary>
        public bool Obsolete { get; set; }


        /// <summary>
        /// Gets or sets the TissueTestFieldArea identifier. (Primary key.)
        /// </summary>
        public Guid TissueTestFieldAreaID { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the TissueTestFieldArea name.
        /// </summary>
        public string FieldArea { get; set; } = "";

        /// <summary>
        /// Defaults to the UTC tick count at construction, so an object created later normally gets
        /// a larger value; Clear resets it the same way.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Creates an unsaved object whose ID stays Guid.Empty until SaveObject generates one.
        /// </summary>
        public TissueTestFieldArea(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Creates the object and loads it; if no row has that ID, Load clears the fields instead
        /// of throwing.
        /// </summary>
        public TissueTestFieldArea(DBInfo dbinfo, Guid TissueTestFieldAreaID)
        {
            init();
            DBInfo = dbinfo;
            Load(TissueTestFieldAreaID);
        }

        /// <summary>
        /// Sets the table and object names on the base class; both constructors call this first.
        /// </summary>
        void init()
        {
            TableName = "tissuetestfieldareas";
            ObjectName = "tissuetestfieldarea";

        }

        /// <summary>
        /// Saves and records a new revision.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Saves without calling NewRevision.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Save this object.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            // The result stays false unless the insert or update path reports success.
            bool bRet = false;

            try
            {

                //See if the ID already exists...if so, we need to update, not insert.
                if (TissueTestFieldAreaID == Guid.Empty)
                {
                    // A freshly generated Guid will not match any existing row, so a new object
                    // always ends up in InsertNew.
                    TissueTestFieldAreaID = Guid.NewGuid();
                }


                bool bExists = false;
                // The check matches on ID only and ignores the deleted flag, so a soft-deleted row
                // is updated in place rather than inserted again.
                string strSQLCheckIfExists = "SELECT tissuetestfieldareaid FROM tissuetestfieldareas WHERE tissuetestfieldareaid=@tissuetestfieldareaid";
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQLCheckIfExists, conn))
                    {
                        cmd.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaID);
                        using (DataTable dtExists = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dtExists);
                                if (dtExists != null && dtExists.Rows.Count > 0)
                                {
                                    bExists = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                // An existing row is updated and a missing one is inserted; both paths receive the
                // revision flag unchanged.
                if (bExists)
                {
                    bRet = UpdateSaved(AddRevision);
                }
                else
                {
                    bRet = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the existence check or from the chosen save path is logged
                // here, and the method returns false.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                bRet = false;
            }
            return bRet;
        }

        public bool Load(Guid TissueTestFieldAreaIDToLoad)
        {
            bool bRet = false;

            try
            {
                // An empty ID skips the query and falls through to Clear, returning false.
                if (TissueTestFieldAreaIDToLoad != Guid.Empty)
                {
                    string strSQLCheckIfExists = "SELECT * FROM tissuetestfieldareas WHERE tissuetestfieldareaid=@tissuetestfieldareaid";
                    using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQLCheckIfExists, conn))
                        {
                            cmd.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];

                                        // The ID is taken from the argument rather than the row,
                                        // since the query already matched on it.
                                        TissueTestFieldAreaID = TissueTestFieldAreaIDToLoad;


                                        FieldArea = dr["fieldarea"].ToString();
                                        // The integer columns come back from SQLite as long
                                        // values, so they are cast to long; a NULL in any of these
                                        // columns fails the cast, which the catch turns into a
                                        // false result.
                                        SortOrder = (long)dr["sortorder"];
                                        long deleted = (long)dr["deleted"];
                                        Deleted = deleted != 0;

                                        long obsolete = (long)dr["obsolete"];
                                        Obsolete = obsolete != 0;


                                        bRet = true;
                                        // Set only on a successful read; a failed load leaves the
                                        // flag as it was.
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }

                if (!bRet)
                {
                    // Resets the fields when nothing was found, so a caller never sees values from
                    // an earlier load.
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Update existing Tissue test field area in database.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool bRet = false;

            try
            {
                if (AddRevision)
                {
                    // The revision is recorded before the row is written.
                    NewRevision();
                }


                // Obsolete is written here as well as on insert.
                string strSQLUpdate = "UPDATE tissuetestfieldareas "
                    + "SET fieldarea=@fieldarea,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete " +
                    " WHERE tissuetestfieldareaid=@tissuetestfieldareaid;";


                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQLUpdate, conn))
                    {

                        cmd.Parameters.AddWithValue("@fieldarea", FieldArea);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaID);
                        // Booleans are written as 1 or 0 to match the integer columns read back in
                        // Load.
                        long deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        long obsolete = Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                ExistsInDatabase = true;

                // The Update event fires only after the write has succeeded and only when an event
                // source is configured.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.TissueTestFieldArea_Changed(TissueTestFieldAreaID, CREventTypeVerb.Update);
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                bRet = false;
            }

            return bRet;


        }

        /// <summary>
        /// Insert new TissueTestFieldArea into database.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool bRet = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }


                // Uses the same column list as the bulk INSERT OR REPLACE in
                // TissueTestFieldArea_FastUpdate.
                string strSQLInsert = "INSERT INTO tissuetestfieldareas " +
                    " (tissuetestfieldareaid,fieldarea,deleted,obsolete,sortorder) " +
                    " VALUES (@tissuetestfieldareaid,@fieldarea,@deleted,@obsolete,@sortorder);";

                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQLInsert, conn))
                    {
                        cmd.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaID);
                        long deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.Parameters.AddWithValue("@fieldarea", FieldArea);
                        long obsolete = Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);


                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    // Reports the new row with the Create verb.
                    DBInfo.CREventSource.TissueTestFieldArea_Changed(TissueTestFieldAreaID, CREventTypeVerb.Create);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                bRet = false;
            }
            return bRet;
        }


        /// <summary>
        /// Resets the ID, name, sort order and obsolete flag; Deleted and ExistsInDatabase are left
        /// as they were.
        /// </summary>
        void Clear()
        {
            TissueTestFieldAreaID = Guid.Empty;
            FieldArea = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;

        }


        /// <summary>
        /// Delete this object.
        /// </summary>
        public bool Delete()
        {
            // Defaults to recording a deleted revision.
            return Delete(true);
        }

        /// <summary>
        /// Delete this object.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool bRet = false;

            try
            {
                if (AddRevision)
                {
                    // NewDeletedRevision runs before the row is marked deleted.
                    NewDeletedRevision();
                }

                //Mark all tissuetestfieldareas with this tissuetestfieldareaid as deleted. 
                string strSQLDelete = "Update tissuetestfieldareas set deleted=1 WHERE tissuetestfieldareaid=@tissuetestfieldareaid";
                // This is a soft delete: the row stays in the table with deleted=1, so the name
                // lookup in TissueTestFieldArea_Manager no longer returns it.
                using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQLDelete, conn))
                    {
                        cmd.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }


                // The ID is captured before Clear wipes it, so the Destroy event carries the real
                // ID.
                Guid deletedTissueTestFieldAreaID = TissueTestFieldAreaID;
                Clear();
                // Deleted is set after Clear, so the cleared object still reports that it was
                // deleted.
                Deleted = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.TissueTestFieldArea_Changed(deletedTissueTestFieldAreaID, CREventTypeVerb.Destroy);
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                bRet = false;
            }
            return bRet;
        }
    }
}
