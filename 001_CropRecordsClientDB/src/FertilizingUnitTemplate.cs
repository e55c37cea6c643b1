/*
 * Maps one row of the fertilizingunittemplates SQLite table to an object holding a manufacturer,
 * model and meter type keyed by a Guid. The id constructor calls Load, which fills the fields from
 * the row or, when the id is empty or not found, resets everything through ClearObject. SaveObject
 * first queries whether the id is already stored and then calls UpdateSaved or InsertNew, while
 * Delete only sets the row's deleted column to 1. Every database step opens its own connection
 * inside a lock on typeof(DatabaseLocker), and each write notifies DBInfo.CREventSource when one
 * is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    ///  Contains Irrigation Equipment Make/Model and Is Used to Lookup Meter and Controller profiles when setting up a ClientFertilizingUnit.
    /// </summary>
    public class FertilizingUnitTemplate : BaseRow, IFertilizingUnitTemplate
    {

        /// <summary>
        /// Member Variables
        /// </summary>
        private Guid _FertilizingUnitTemplateID = Guid.Empty;
        /// <summary>
        /// Text fields start as empty strings rather than null, so a new or cleared object still
        /// binds non-null text parameters when saved.
        /// </summary>
        private string _Manufacturer = "";
        private string _Model = "";
        private string _MeterType = "";

        #region GetRowID
        /// <summary>
        /// Key used by the inherited row logic; it stays Guid.Empty until a load succeeds or
        /// SaveObject assigns a new Guid.
        /// </summary>
        public override Guid RowID()
        {
            return this._FertilizingUnitTemplateID;
        }
        #endregion
        public Guid FertilizingUnitTemplateID
        {
            get
            {
                return this._FertilizingUnitTemplateID;
            }
            set
            {
                this._FertilizingUnitTemplateID = value;
            }
        }
        public string Manufacturer
        {
            get
            {
                return this._Manufacturer;
            }
            set
            {
                this._Manufacturer = value;
            }
        }
        public string Model
        {
            get
            {
                return this._Model;
            }
            set
            {
                this._Model = value;
            }
        }
        /// <summary>
        /// V1RW - PressureRegulatingValve,FlowRateMeter
        /// </summary>
        public string MeterType
        {
            get
            {
                return this._MeterType;
            }
            set
            {
                this._MeterType = value;
            }
        }
        /// <summary>
        ///   New fertilizingunittemplate
        /// </summary>
        public FertilizingUnitTemplate(DBInfo dbinfo)
        {
            // init runs first so TableName and ObjectName are set before anything else uses the
            // object.
            this.init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// existing fertilizingunittemplate
        /// </summary>
        public FertilizingUnitTemplate(DBInfo dbinfo, Guid fertilizingunittemplateID)
        {
            this.init();
            this.DBInfo = dbinfo;
            // Load's result is discarded here; on a miss the object is left cleared, so callers
            // can spot it by ExistsInDatabase being false.
            this.Load(fertilizingunittemplateID);
        }

        private void init()
        {
            this.TableName = "fertilizingunittemplates";
            this.ObjectName = "fertilizingunittemplate";
        }
        /// <summary>
        /// Re-reads the current id; if the object was never saved or has been cleared, the id is
        /// empty, Load returns false and every field is reset.
        /// </summary>
        public bool Reload()
        {
            return this.Load(this._FertilizingUnitTemplateID);
        }
        private bool Load(Guid fertilizingunittemplateID)
        {
            bool ret = false;
            // An empty id skips the query entirely and falls through to ClearObject.
            if (fertilizingunittemplateID != System.Guid.Empty)
            {
                // Locking on the shared DatabaseLocker type serializes this read with all other
                // database work in the process that takes the same lock.
                lock (typeof(DatabaseLocker))
                {
                    string sqlQuery = "SELECT * FROM fertilizingunittemplates WHERE fertilizingunittemplateid=@fertilizingunittemplateid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                        {
                            cmd.Parameters.AddWithValue("@fertilizingunittemplateid", fertilizingunittemplateID);

                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        // Only the first returned row is read.
                                        DataRow dr1 = dt.Rows[0];
                                        this._FertilizingUnitTemplateID = fertilizingunittemplateID;
                                        this.Manufacturer = dr1["manufacturer"].ToString();
                                        this.Model = dr1["model"].ToString();
                                        this.MeterType = dr1["metertype"].ToString();
                                        // deleted is stored as an integer, and any nonzero value
                                        // reads as true: 1 gives true, 0 gives false.
                                        this.Deleted = ((long)dr1["deleted"] != 0) ? true : false;

                                        ret = true;
                                        this.ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (ret == false)
            {
                // A failed load leaves no stale values behind; for example, a Reload after the row
                // has left the table resets every field.
                this.ClearObject();
            }
            return ret;
        }

        /// <summary>
        /// Returns the object to the state of a new, unsaved one; used after a failed load and by
        /// Delete.
        /// </summary>
        private void ClearObject()
        {
            this._FertilizingUnitTemplateID = System.Guid.Empty;
            this._Manufacturer = "";
            this._Model = "";
            this._MeterType = "";
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }

        public void Save()
        {
            // The parameterless overload passes true, so a revision is recorded through
            // NewRevision before the row is written.
            this.SaveObject(true);
        }

        public void Save(Revision rev)
        {
            // Passes false, so SaveObject writes the row without calling NewRevision.
            this.SaveObject(false);
        }
        public void SaveObject(bool AddRevision)
        {
            // A new object gets its id here, before the existence check, so the insert that
            // follows uses this freshly generated Guid.
            if (_FertilizingUnitTemplateID == System.Guid.Empty)
            {
                // create the unique id
                this._FertilizingUnitTemplateID = System.Guid.NewGuid();
            }
            // This local flag is separate from the inherited ExistsInDatabase property, so the
            // choice between update and insert follows the table's current contents, not the
            // object's cached state.
            bool ExistsInDatabase = false;
            lock (typeof(DatabaseLocker))
            {
                string sqlQuery = "Select fertilizingunittemplateid From fertilizingunittemplates WHERE fertilizingunittemplateid = @fertilizingunittemplateid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", this._FertilizingUnitTemplateID);

                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);
                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }

            if (ExistsInDatabase)
            {
                // *****************************************************************
                // update the existing fertilizingunittemplate
                // *****************************************************************
                UpdateSaved(AddRevision);
            }
            else
            {
                // *******************************************
                // create new record
                // *******************************************
                this.InsertNew(AddRevision);
            }
        }

        private void UpdateSaved(bool AddRevision)
        {
            // When requested, the revision is recorded before the row is written.
            if (AddRevision)
            {
                this.NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sqlQuery = "UPDATE fertilizingunittemplates SET manufacturer=@manufacturer,model=@model,metertype=@metertype,deleted=@deleted  WHERE fertilizingunittemplateid=@fertilizingunittemplateid;";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@manufacturer", this._Manufacturer);
                        cmd.Parameters.AddWithValue("@model", this._Model);
                        cmd.Parameters.AddWithValue("@metertype", this._MeterType);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", this._FertilizingUnitTemplateID);
                        // Deleted is written as 1 or 0, so it reads back correctly through Load's
                        // nonzero test.
                        cmd.Parameters.AddWithValue("@deleted", (long)(this.Deleted == false ? 0 : 1));
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // Set only after ExecuteNonQuery returns; if the write throws, the property keeps
                // its previous value.
                this.ExistsInDatabase = true;
            }
            // The change event fires after the lock is released and carries the Update verb.
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.FertilizingUnitTemplate_Changed(this._FertilizingUnitTemplateID, CREventTypeVerb.Update);
            }

        }
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sqlQuery = "INSERT INTO fertilizingunittemplates (fertilizingunittemplateid,manufacturer,model,metertype,deleted) VALUES (@fertilizingunittemplateid,@manufacturer,@model,@metertype,@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@manufacturer", this._Manufacturer);
                        cmd.Parameters.AddWithValue("@model", this._Model);
                        cmd.Parameters.AddWithValue("@metertype", this._MeterType);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", this._FertilizingUnitTemplateID);
                        cmd.Parameters.AddWithValue("@deleted", (long)(this.Deleted == false ? 0 : 1));
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                this.ExistsInDatabase = true;
            }
            // The Create verb tells listeners that this was an insert rather than an update.
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.FertilizingUnitTemplate_Changed(this._FertilizingUnitTemplateID, CREventTypeVerb.Create);
            }
        }
        /// <summary>
        /// The default overload also records a deleted revision before the row is marked.
        /// </summary>
        public void Delete()
        {
            this.Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }
            // The id is copied first because ClearObject below empties the field, and the Destroy
            // event still needs the original id.
            Guid fertilizingunittemplateID = _FertilizingUnitTemplateID;
            lock (typeof(DatabaseLocker))
            {
                // A soft delete: the row stays in the table with deleted set to 1, so a later Load
                // with this id still finds it and reports Deleted as true.
                string sqlQuery = "Update fertilizingunittemplates set deleted = 1 WHERE fertilizingunittemplateid=@fertilizingunittemplateid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", this._FertilizingUnitTemplateID);
                        cmd.ExecuteNonQuery();
                        this.ClearObject();
                    }
                    conn.Close();
                }
            }
            // Set after ClearObject, which had reset Deleted to false, so the object ends up
            // cleared but marked as deleted.
            this.Deleted = true;
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.FertilizingUnitTemplate_Changed(fertilizingunittemplateID, CREventTypeVerb.Destroy);
            }
        }
    }

}
