/*
 * Maps one row of the inoculants table to an object and reads and writes it through
 * System.Data.SQLite, opening a new connection for each statement. The constructor that takes an
 * ID loads the row at once. Save first queries for the ID and then runs an UPDATE or an INSERT,
 * and Delete only sets the deleted flag. After each successful write, the CREventSource on DBInfo,
 * when set, is given the ID and whether the row was created, updated or destroyed. Save, Load and
 * Delete log exceptions through NLog and return false rather than throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using NLog;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class Inoculant : BaseRow, IInoculant
    {
        /// <summary>
        /// Uses InoculantID as the row key, so an unsaved or cleared object yields Guid.Empty.
        /// </summary>
        public override Guid RowID()
        {
            return this.InoculantID;
        }

        /// <summary>
        /// Guid.Empty marks an object that has never been saved; SaveObject replaces it with a new
        /// GUID before writing.
        /// </summary>
        public Guid InoculantID { get; set; } = Guid.Empty;
        public string InoculantName { get; set; } = "";
        public string InoculantType { get; set; } = "";
        /// <summary>
        /// Stored exactly as given; Inoculant_Manager.GetStandardRatesString produces the sorted
        /// comma-separated form of this text.
        /// </summary>
        public string StandardRates { get; set; } = "";

        /// <summary>
        /// Creates an empty, unsaved object; init sets the table and object names held by the base
        /// class.
        /// </summary>
        public Inoculant(DBInfo dbinfo)
        {
            this.init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// DBInfo must be assigned before Load, because Load reads DBInfo.ConnectionString. If no
        /// row matches, or the ID is Guid.Empty, Load clears the object, and InoculantID ends up
        /// Guid.Empty rather than the ID passed in.
        /// </summary>
        public Inoculant(DBInfo dbinfo, Guid InoculantID)
        {
            this.init();
            this.DBInfo = dbinfo;
            this.Load(InoculantID);
        }
        #region Private
        private void init()
        {
            this.TableName = "inoculants";
            this.ObjectName = "inoculant";
        }
        #endregion

        #region SaveLoadDelete

        /// <summary>
        /// Records a new revision through NewRevision before the write.
        /// </summary>
        public bool Save()
        {
            return this.SaveObject(true);
        }
        /// <summary>
        /// Called when received revisions are applied; it passes false, so this write creates no
        /// revision of its own.
        /// </summary>
        public bool Save(Revision rev)
        {
            return this.SaveObject(false);
        }

        /// <summary>
        /// Works as an insert-or-update. An empty ID is first replaced with a new GUID. A SELECT on
        /// that ID then chooses UpdateSaved when a row exists, including a soft-deleted one, and
        /// InsertNew otherwise.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                // With a freshly generated ID the SELECT below finds nothing, so InsertNew
                // follows.
                if (this.InoculantID == System.Guid.Empty)
                {
                    this.InoculantID = System.Guid.NewGuid();
                }// if new then get an id  

                bool Found = false;

                string sql = "SELECT inoculantid FROM inoculants WHERE inoculantid=@inoculantid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@inoculantid", this.InoculantID);

                        using (DataTable dataTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    Found = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                } // using cn

                if (Found)
                {
                    returnValue = UpdateSaved(AddRevision);
                }
                else
                {
                    returnValue = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns true only when a row with this ID exists; soft-deleted rows load as well, with
        /// Deleted set. An exception is logged and leaves the fields as far as they had been set,
        /// without calling Clear.
        /// </summary>
        public bool Load(System.Guid InoculantIDToLoad)
        {
            bool returnValue = false;
            try
            {

                if (InoculantIDToLoad != System.Guid.Empty)
                {
                    string sql = "SELECT * FROM inoculants WHERE inoculantid=@inoculantid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@inoculantid", InoculantIDToLoad);

                            using (DataTable dataTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                                {
                                    dataAdapter.Fill(dataTable);
                                    if (dataTable != null && dataTable.Rows.Count > 0)
                                    {
                                        DataRow dr = dataTable.Rows[0];

                                        this.InoculantID = InoculantIDToLoad;
                                        this.InoculantName = dr["inoculantname"].ToString();
                                        this.InoculantType = dr["inoculanttype"].ToString();
                                        this.StandardRates = dr["standardrates"].ToString();
                                        // The deleted column is read as a SQLite integer (a boxed
                                        // long), and any nonzero value counts as deleted: 1 gives
                                        // true, 0 gives false. A value of another type makes the
                                        // cast throw, and the catch then returns false.
                                        long DeletedValueLong = (long)dr["deleted"];
                                        this.Deleted = DeletedValueLong != 0;
                                        returnValue = true;
                                        // Set only on a successful read; a failed Load does not
                                        // reset it.
                                        this.ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                // Clear runs both for an empty ID and for a missing row, so the object never keeps
                // an ID that does not match a stored row.
                if (returnValue == false)
                {
                    this.Clear();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Writes every column, including deleted, so saving with Deleted true soft-deletes the row
        /// and saving with Deleted false restores it. A requested revision is created before the
        /// UPDATE runs, so the revision exists even if the UPDATE then fails.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                if (AddRevision)
                {
                    this.NewRevision();
                } //add the revision for a description

                string sql = "UPDATE inoculants SET inoculantname=@inoculantname,inoculanttype=@inoculanttype,standardrates=@standardrates,deleted=@deleted " +
                    " WHERE inoculantid=@inoculantid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@inoculantname", this.InoculantName);
                        cmd.Parameters.AddWithValue("@inoculanttype", this.InoculantType);
                        cmd.Parameters.AddWithValue("@standardrates", this.StandardRates);
                        cmd.Parameters.AddWithValue("@inoculantid", this.InoculantID);
                        // SQLite has no boolean type, so the flag is stored as 1 or 0.
                        long DeletedValue = (this.Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", DeletedValue);
                        cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                } // using cn

                this.ExistsInDatabase = true;

                // Listeners are notified only after the write succeeded; an exception jumps past
                // this block to the catch.
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.Inoculant_Changed(this.InoculantID, CREventTypeVerb.Update);
                }

                returnValue = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnValue = false;
            }
            return returnValue;
        }
        /// <summary>
        /// Follows the same steps as UpdateSaved but runs an INSERT and raises a Create event.
        /// SaveObject calls it only when no row with this ID was found.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                if (AddRevision)
                {
                    this.NewRevision();
                } //add the revision for a description

                string sql = "INSERT INTO inoculants (inoculantid,inoculantname,inoculanttype,standardrates,deleted) VALUES (@inoculantid,@inoculantname,@inoculanttype,@standardrates,@deleted);";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@inoculantid", this.InoculantID);
                        long DeletedValue = (this.Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", DeletedValue);
                        cmd.Parameters.AddWithValue("@inoculantname", this.InoculantName);
                        cmd.Parameters.AddWithValue("@inoculanttype", this.InoculantType);
                        cmd.Parameters.AddWithValue("@standardrates", this.StandardRates);
                        cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                } // using cn

                this.ExistsInDatabase = true;

                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.Inoculant_Changed(this.InoculantID, CREventTypeVerb.Create);
                }

                return true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Resets the ID, the name and the type; StandardRates, Deleted and ExistsInDatabase keep
        /// their current values.
        /// </summary>
        private void Clear()
        {
            this.InoculantID = System.Guid.Empty;
            this.InoculantName = "";
            this.InoculantType = "";
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Marks the row deleted instead of removing it. Load still finds the row, while the
        /// Inoculant_Manager queries filter on deleted = 0 and skip it.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                if (AddRevision)
                {
                    this.NewDeletedRevision();
                }

                // The ID is copied first because Clear empties InoculantID before the event is
                // raised, and the listener needs the original ID.
                System.Guid theRowId = this.InoculantID;

                string sql = "Update inoculants set deleted=1 WHERE inoculantid=@inoculantid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@inoculantid", InoculantID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                this.Clear();
                // Set after Clear, so the object ends with an empty ID and Deleted true.
                this.Deleted = true;

                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.Inoculant_Changed(theRowId, CREventTypeVerb.Destroy);
                }

                returnValue = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                returnValue = false;
            }
            return returnValue;
        }

        #endregion

    }
}
