/*
 * Maps one row of fertilizingunittemplatemachinecontrollers, which ties a machine controller type
 * and a description to a fertilizing unit template through that template's Guid. Loading,
 * clearing, saving and soft deleting follow the same sequence as the template row class. Load
 * fills or resets the fields, SaveObject checks the table for the id and then calls UpdateSaved or
 * InsertNew, and Delete sets deleted to 1. Each step opens its own connection under the
 * typeof(DatabaseLocker) lock, and none of these methods raises a CREventSource notification.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FertilizingUnitTemplateMachineController : BaseRow, IFertilizingUnitTemplateMachineController
    {

        /// <summary>
        /// Member Variables
        /// </summary>
        private Guid _FertilizingUnitTemplateMachineControllerID = Guid.Empty;
        /// <summary>
        /// Reference to a fertilizing unit template row; it is Guid.Empty when unset or after
        /// ClearObject.
        /// </summary>
        private Guid _FertilizingUnitTemplateID = Guid.Empty;
        /// <summary>
        /// Controller type identifier, stored in and read from a Guid column.
        /// </summary>
        private Guid _MachineControllerTypeID = Guid.Empty;
        private string _Description = "";


        #region GetRowID
        /// <summary>
        /// Returns this row's own id, not the template id, so the inherited row logic keys on this
        /// table's key.
        /// </summary>
        public override Guid RowID()
        {
            return this._FertilizingUnitTemplateMachineControllerID;
        }
        #endregion
        public Guid FertilizingUnitTemplateMachineControllerID
        {
            get
            {
                return this._FertilizingUnitTemplateMachineControllerID;
            }
            set
            {
                this._FertilizingUnitTemplateMachineControllerID = value;
            }
        }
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
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        public Guid MachineControllerTypeID
        {
            get
            {
                return this._MachineControllerTypeID;
            }
            set
            {
                this._MachineControllerTypeID = value;
            }
        }
        /// <summary>
        ///   New fertilizingunittemplatemachinecontroller
        /// </summary>
        public FertilizingUnitTemplateMachineController(DBInfo dbinfo)
        {
            // TableName and ObjectName are set before DBInfo is assigned.
            this.init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// existing fertilizingunittemplatemachinecontroller
        /// </summary>
        public FertilizingUnitTemplateMachineController(DBInfo dbinfo, Guid fertilizingunittemplatemachinecontrollerID)
        {
            this.init();
            this.DBInfo = dbinfo;
            // An empty or unknown id leaves the object cleared, so ExistsInDatabase reads false
            // afterwards.
            this.Load(fertilizingunittemplatemachinecontrollerID);
        }

        private void init()
        {
            this.TableName = "fertilizingunittemplatemachinecontrollers";
            this.ObjectName = "fertilizingunittemplatemachinecontroller";
        }

        private bool Load(Guid fertilizingunittemplatemachinecontrollerID)
        {
            bool ret = false;
            // An empty id skips the database and goes straight to ClearObject.
            if (fertilizingunittemplatemachinecontrollerID != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sqlQuery = "SELECT * FROM fertilizingunittemplatemachinecontrollers WHERE fertilizingunittemplatemachinecontrollerid=@fertilizingunittemplatemachinecontrollerid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                        {
                            cmd.Parameters.AddWithValue("@fertilizingunittemplatemachinecontrollerid", fertilizingunittemplatemachinecontrollerID);

                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        DataRow dr1 = dt.Rows[0];
                                        this._FertilizingUnitTemplateMachineControllerID = fertilizingunittemplatemachinecontrollerID;
                                        // These are direct Guid casts, so a DBNull in either Guid
                                        // column throws InvalidCastException, which leaves Load
                                        // before ClearObject can run.
                                        this.FertilizingUnitTemplateID = (Guid)dr1["fertilizingunittemplateid"];
                                        this.FertilizingUnitTemplateMachineControllerID = fertilizingunittemplatemachinecontrollerID;
                                        this.Description = dr1["description"].ToString();
                                        this.FertilizingUnitTemplateMachineControllerID = fertilizingunittemplatemachinecontrollerID;
                                        this.MachineControllerTypeID = (Guid)dr1["machinecontrollertypeid"];
                                        // Any nonzero value in deleted reads as true.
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
            // A miss resets all four fields and both flags.
            if (ret == false)
            {
                this.ClearObject();
            }
            return ret;
        }

        /// <summary>
        /// Gives the state of a never-saved object; Load uses it on a miss, and Delete uses it
        /// after its update.
        /// </summary>
        private void ClearObject()
        {
            this._FertilizingUnitTemplateMachineControllerID = System.Guid.Empty;
            this._FertilizingUnitTemplateID = System.Guid.Empty;
            this._Description = "";
            this._MachineControllerTypeID = System.Guid.Empty;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }

        public void Save()
        {
            // Records a revision through NewRevision before writing, unlike Save(Revision).
            this.SaveObject(true);
        }

        public void Save(Revision rev)
        {
            // Passes false so no NewRevision call happens; the V1 sync factory calls this overload
            // after building its own database revision.
            this.SaveObject(false);
        }
        public void SaveObject(bool AddRevision)
        {
            // The id is generated before the existence check, so a new object is inserted under a
            // freshly made Guid.
            if (_FertilizingUnitTemplateMachineControllerID == System.Guid.Empty)
            {
                // create the unique id
                this._FertilizingUnitTemplateMachineControllerID = System.Guid.NewGuid();
            }
            // This local hides the inherited property; only the table lookup below picks update or
            // insert.
            bool ExistsInDatabase = false;
            lock (typeof(DatabaseLocker))
            {
                string sqlQuery = "Select fertilizingunittemplatemachinecontrollerid From fertilizingunittemplatemachinecontrollers WHERE fertilizingunittemplatemachinecontrollerid = @fertilizingunittemplatemachinecontrollerid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatemachinecontrollerid", this._FertilizingUnitTemplateMachineControllerID);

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
                // update the existing fertilizingunittemplatemachinecontroller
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
            if (AddRevision)
            {
                this.NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                // Every column except the key is rewritten, including the template reference, so
                // changing FertilizingUnitTemplateID moves the controller to another template.
                string sqlQuery = "UPDATE fertilizingunittemplatemachinecontrollers SET fertilizingunittemplateid=@fertilizingunittemplateid,description=@description,machinecontrollertypeid=@machinecontrollertypeid,deleted=@deleted  WHERE fertilizingunittemplatemachinecontrollerid=@fertilizingunittemplatemachinecontrollerid;";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", this._FertilizingUnitTemplateID);
                        cmd.Parameters.AddWithValue("@description", this._Description);
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", this._MachineControllerTypeID);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatemachinecontrollerid", this._FertilizingUnitTemplateMachineControllerID);
                        // Deleted is written as 0 or 1, which Load reads back correctly.
                        cmd.Parameters.AddWithValue("@deleted", (long)(this.Deleted == false ? 0 : 1));
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // Reached only if ExecuteNonQuery did not throw.
                this.ExistsInDatabase = true;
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
                // Parameters are bound by name, so the order of the AddWithValue calls below does
                // not need to match the column list.
                string sqlQuery = "INSERT INTO fertilizingunittemplatemachinecontrollers (fertilizingunittemplatemachinecontrollerid,fertilizingunittemplateid,description,machinecontrollertypeid,deleted) VALUES (@fertilizingunittemplatemachinecontrollerid,@fertilizingunittemplateid,@description,@machinecontrollertypeid,@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", this._FertilizingUnitTemplateID);
                        cmd.Parameters.AddWithValue("@description", this._Description);
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", this._MachineControllerTypeID);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatemachinecontrollerid", this._FertilizingUnitTemplateMachineControllerID);
                        cmd.Parameters.AddWithValue("@deleted", (long)(this.Deleted == false ? 0 : 1));
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // The object is marked as stored once the insert has run.
                this.ExistsInDatabase = true;
            }

        }
        public void Delete()
        {
            // The default delete records a deleted revision first.
            this.Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                // A soft delete: only the deleted column changes, and the row stays in the table
                // for later loads.
                string sqlQuery = "Update fertilizingunittemplatemachinecontrollers set deleted = 1 WHERE fertilizingunittemplatemachinecontrollerid=@fertilizingunittemplatemachinecontrollerid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlQuery, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatemachinecontrollerid", this._FertilizingUnitTemplateMachineControllerID);
                        cmd.ExecuteNonQuery();
                        // ClearObject empties the id after the update has run, so this object no
                        // longer points at the row it came from.
                        this.ClearObject();
                    }
                    conn.Close();
                }
            }
            // Set last so the cleared object still reports Deleted as true.
            this.Deleted = true;
        }
    }

}
