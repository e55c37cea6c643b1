/*
 * Keeps one row of the SQLite fieldworktypes table in memory: a description, a sort order, an
 * obsolete flag and the base row's deleted flag. Constructors set the table and object names, and
 * the id overload loads the row or clears the fields when none matches. SaveObject gives the type
 * a new Guid if needed, checks whether the id exists and then calls UpdateSaved or InsertNew.
 * Public methods return bool, and any exception is logged through NLog and reported as false
 * instead of being thrown. After each successful write, when DBInfo.CREventSource is set,
 * FieldWorkType_Changed is raised with Create, Update or Destroy.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.SQLite;
using NLog;
namespace CropRecordsClientDB
{
    public class FieldWorkType : BaseRow, CropRecordsPCL.Models.IFieldWorkType
    {
        private Guid _FieldWorkTypeID = Guid.Empty;
        private String _Description = "";
        /// <summary>
        /// Defaults to the current UTC ticks, so a type created later gets a larger sort value than
        /// one created earlier; Clear resets it the same way.
        /// </summary>
        private long _SortOrder = DateTime.UtcNow.Ticks;
        private bool _Obsolete = false;
        /// <summary>
        /// Returns the primary key as the row id, which stays Guid.Empty until a save or a
        /// successful load.
        /// </summary>
        public override Guid RowID()
        {
            return _FieldWorkTypeID;
        }
        public Guid FieldWorkTypeID
        {
            get { return _FieldWorkTypeID; }
            set { _FieldWorkTypeID = value; }
        }
        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }
        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }
        /// <summary>
        /// Builds an empty type without reading the database.
        /// </summary>
        public FieldWorkType(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// If the id is empty, missing or the query throws, Load returns false and the fields end
        /// up cleared or unchanged.
        /// </summary>
        public FieldWorkType(DBInfo dbinfo, Guid FieldWorkTypeID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(FieldWorkTypeID);
        }
        /// <summary>
        /// Sets the base row's table and object names and runs first in both constructors.
        /// </summary>
        private void init()
        {
            TableName = "fieldworktypes";
            ObjectName = "fieldworktype";
        }
        //Database Methods
        /// <summary>
        /// Save or Update FieldWorkType object in Database.
        /// </summary>
        /// <returns>False if failed to save to the Database</returns>
        public bool Save()
        {
            // Passes true, so a new revision is recorded before writing.
            return SaveObject(true);
        }
        public bool Save(Revision rev)
        {
            // Writes without creating a new revision; the passed revision is not read here.
            return SaveObject(false);
        }
        /// <summary>
        /// Example: a new type with an empty id gets a fresh Guid, the SELECT finds nothing and
        /// InsertNew runs; an existing id takes the UPDATE path.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool retval = false;
            try
            {
                if (_FieldWorkTypeID == Guid.Empty)
                {
                    // The new id stays assigned even if the write that follows fails.
                    _FieldWorkTypeID = System.Guid.NewGuid();
                }
                bool exists = false;
                string sql = "SELECT fieldworktypeid FROM fieldworktypes WHERE fieldworktypeid=@fieldworktypeid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworktypeid", _FieldWorkTypeID);
                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                // One returned row is enough to choose the UPDATE path.
                                if(dt != null && dt.Rows.Count > 0) { exists = true; }
                        }
                        }
                    }
                    cn.Close();
                }
                if(exists)
                {
                    // The result is whatever UpdateSaved or InsertNew returns, so a failed write
                    // reports false here as well.
                    retval = UpdateSaved(AddRevision);
                } else
                {
                    retval = InsertNew(AddRevision);
                }
            }
            catch(Exception ex)
            {
                // Exceptions from the existence check end up here too, and the method returns
                // false.
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Load FieldWorkType with the GUID provided.
        /// </summary>
        /// 
        /// <param name="FieldWorkTypeIDToLoad">The FieldWorkTypeID</param>
        /// <returns>True if loaded</returns>
        public bool Load(Guid FieldWorkTypeIDToLoad)
        {
            bool retval = false;
            try
            {
                if (FieldWorkTypeIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM fieldworktypes WHERE fieldworktypeid=@fieldworktypeid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldworktypeid", FieldWorkTypeIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //we have data load it.
                                        DataRow obj = dt.Rows[0];
                                        _FieldWorkTypeID = FieldWorkTypeIDToLoad;
                                        _Description = obj["description"].ToString();
                                        // Expects sortorder, deleted and obsolete to hold
                                        // integers; a NULL makes a cast throw, which the catch
                                        // below logs before returning false.
                                        _SortOrder = (long)obj["sortorder"];
                                        long intdeleted = (long)obj["deleted"];
                                        // Any nonzero value counts as true, matching the 0/1
                                        // written on save.
                                        this.Deleted = intdeleted == 0 ? false : true;
                                        long intobsolete = (long)obj["obsolete"];
                                        _Obsolete = intobsolete == 0 ? false : true;
                                        retval = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                // Clears the fields when nothing was loaded, so no values from an earlier load
                // remain.
                if (retval == false)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;

        }
        //Update existing Saved Database FieldWorkType
        private bool UpdateSaved(bool AddRevision)
        {
            bool retval = false;
            try
            {
                if (AddRevision)
                {
                    // The revision is recorded before the row is written.
                    NewRevision();
                }
                // The UPDATE writes obsolete along with the other columns.
                string sql = "UPDATE fieldworktypes SET description=@description,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete " +
                            " WHERE fieldworktypeid=@fieldworktypeid;";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        cmd.Parameters.AddWithValue("@fieldworktypeid", _FieldWorkTypeID);
                        // Deleted and Obsolete are stored as 0 or 1 integers.
                        long intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);
                        long intobsolete = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", intobsolete);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Set only after the UPDATE has run; an exception skips it and the event.
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // Raised only when an event source is attached and after the row is written.
                    DBInfo.CREventSource.FieldWorkType_Changed(_FieldWorkTypeID, CREventTypeVerb.Update);
                }
                retval = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        //InsertNew FieldWorkType 
        private bool InsertNew(bool AddRevision)
        {
            bool retval = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string sql = "INSERT INTO fieldworktypes (fieldworktypeid,description,deleted,obsolete,sortorder) " +
                       " VALUES (@fieldworktypeid,@description,@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworktypeid", _FieldWorkTypeID);
                        long intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        long intobsolete = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", intobsolete);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // Raised only when an event source is attached and after the row is written.
                    DBInfo.CREventSource.FieldWorkType_Changed(_FieldWorkTypeID, CREventTypeVerb.Create);
                }
                retval = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Resets only this class's fields; Deleted and ExistsInDatabase keep their values.
        /// </summary>
        private void Clear()
        {
            //Clear FieldWorkType
            _FieldWorkTypeID = Guid.Empty;
            _Description = "";
            _SortOrder = DateTime.UtcNow.Ticks;
            _Obsolete = false;
        }

        public bool Delete()
        {
            // Passes true, so a deleted revision is recorded first.
            return Delete(true);

        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted set to 1.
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
                string sql = "Update fieldworktypes set deleted=1 WHERE fieldworktypeid=@fieldworktypeid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworktypeid", _FieldWorkTypeID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // The id is copied first because Clear blanks it, and the Destroy event must still
                // carry the deleted id.
                Guid deletedFieldWorkTypeID = _FieldWorkTypeID;
                Clear();
                // Set after Clear, so the object reports Deleted with empty fields.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldWorkType_Changed(deletedFieldWorkTypeID, CREventTypeVerb.Destroy);
                }
                retval = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
    }
}
