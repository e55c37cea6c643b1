/*
 * Maps one row of the aircarttemplates SQLite table to an object that can be loaded by ID, saved
 * as an insert or an update, soft-deleted and ordered by manufacturer and model. Load, the
 * existence check in SaveObject and each write open their own short-lived connection inside a lock
 * on the DatabaseLocker type, so these steps do not overlap across instances in this process.
 * SaveObject picks UpdateSaved or InsertNew from a fresh query rather than from ExistsInDatabase.
 * UpdateSaved, InsertNew and Delete then notify DBInfo.CREventSource, when one is set, with the
 * row's ID and a verb of Update, Create or Destroy.
 */
using System;
using System.IO;
using CropRecordsPCL;
using NLog;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Fields start as empty GUIDs, empty strings and false, and ClearObject returns them to those
    /// same values, so after a failed Load the object looks like a freshly constructed one apart
    /// from DBInfo.
    /// </summary>
    public class AirCartTemplate : BaseRow, IComparable<AirCartTemplate>, CropRecordsPCL.Models.IAirCartTemplate
    {
        private bool _Obsolete = false;

        private Guid _AirCartTemplateID = Guid.Empty;
        private string _Manufacturer = "";
        private string _Model = "";
        private Guid _MachineControllerTypeID = Guid.Empty;
        private string _Description = "";

        /// <summary>
        /// The key is _AirCartTemplateID, which stays Guid.Empty until a Load succeeds or
        /// SaveObject assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return _AirCartTemplateID;
        }

        public Guid AirCartTemplateID
        {
            get { return _AirCartTemplateID; }
            set
            {
                _AirCartTemplateID = value;
            }
        }
        public string Manufacturer
        {
            get { return _Manufacturer; }
            set
            {
                _Manufacturer = value;
            }
        }
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
            }
        }

        public string Model
        {
            get { return _Model; }
            set
            {
                _Model = value;
            }
        }
        public bool Obsolete
        {
            get { return _Obsolete; }
            set
            {
                _Obsolete = value;
            }
        }
        public Guid MachineControllerTypeID
        {
            get { return _MachineControllerTypeID; }
            set
            {
                _MachineControllerTypeID = value;
            }
        }

        /// <summary>
        /// Sets the table and object names before DBInfo and never touches the database; every
        /// field keeps its default until it is assigned.
        /// </summary>
        public AirCartTemplate(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row immediately. If no row matches, the object is cleared, so
        /// AirCartTemplateID reads Guid.Empty rather than the requested ID; callers that need the
        /// ID therefore set it again afterwards.
        /// </summary>
        public AirCartTemplate(DBInfo dbinfo, Guid aircarttemplateID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(aircarttemplateID);
        }
        private void init()
        {
            TableName = "aircarttemplates";
            ObjectName = "aircarttemplate";
        }

        /// <summary>
        /// Re-reads using the current ID. After a failed Load that ID is Guid.Empty, so Reload then
        /// returns false without running a query.
        /// </summary>
        public bool Reload()
        {
            return Load(_AirCartTemplateID);
        }

        /// <summary>
        /// Returns true only when a row with this ID exists. Rows flagged deleted are still read
        /// and show up through Deleted. Guid.Empty skips the query and goes straight to
        /// ClearObject.
        /// </summary>
        private bool Load(Guid aircarttemplateID)
        {
            bool retVal = false;

            if (aircarttemplateID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM aircarttemplates WHERE aircarttemplateid=@aircarttemplateid";
                    using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            connection.Open();
                            command.Parameters.AddWithValue("@aircarttemplateid", aircarttemplateID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                DataTable tbl = new DataTable();
                                da.Fill(tbl);

                                if (tbl != null)
                                {
                                    if (tbl.Rows.Count > 0)
                                    {
                                        DataRow row = tbl.Rows[0];

                                        _AirCartTemplateID = aircarttemplateID;
                                        _Manufacturer = row["manufacturer"].ToString();
                                        _AirCartTemplateID = aircarttemplateID;
                                        _Description = row["description"].ToString();
                                        _AirCartTemplateID = aircarttemplateID;
                                        _Model = row["model"].ToString();
                                        _AirCartTemplateID = aircarttemplateID;
                                        // The cast expects the column to come back as a Guid; a
                                        // DBNull value would throw InvalidCastException here.
                                        _MachineControllerTypeID = (Guid)row["machinecontrollertypeid"];

                                        // SQLite hands integer columns back as Int64, so the cast
                                        // is to long, and any nonzero value counts as true.
                                        long intvalue = (long)row["obsolete"];
                                        _Obsolete = intvalue != 0;

                                        intvalue = (long)row["deleted"];
                                        this.Deleted = intvalue != 0;
                                        this.ExistsInDatabase = true;
                                        retVal = true;
                                    }
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            // Both a missing row and an empty ID end here, resetting every field and
            // ExistsInDatabase so that no values survive from an earlier load.
            if (retVal == false)
            {
                ClearObject();
            }
            return retVal;
        }
        private void ClearObject()
        {
            _AirCartTemplateID = Guid.Empty;
            _Manufacturer = "";
            _Description = "";
            _Model = "";
            _MachineControllerTypeID = Guid.Empty;
            _Obsolete = false;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }

        /// <summary>
        /// This overload has NewRevision run before the write; Save(Revision) skips that step.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        public void Save(Revision rev)
        {
            //Don't need rev, because we aren't saving it to the database here.
            SaveObject(false);
        }

        /// <summary>
        /// An object with no ID gets a new GUID first, so the check, the write and the event all
        /// use the same ID. The check queries the table instead of trusting ExistsInDatabase, so an
        /// object built without a successful Load still updates a row that is already present.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (_AirCartTemplateID == Guid.Empty)
            {
                _AirCartTemplateID = Guid.NewGuid();
            }
            Boolean recordeExistsInDB = false;

            lock (typeof(DatabaseLocker))
            {
                //See if it exists already
                string query = "Select aircarttemplateid From aircarttemplates WHERE aircarttemplateid = @aircarttemplateid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(query, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, this.TimingLogger))
                        {
                            DataTable tbl = new DataTable();
                            da.Fill(tbl);

                            if (tbl != null)
                            {
                                if (tbl.Rows.Count > 0)
                                {
                                    recordeExistsInDB = true;
                                }
                            }
                        }
                    }
                    connection.Close();
                }
            }

            // UpdateSaved and InsertNew each take the DatabaseLocker lock again on their own,
            // after the check above has released it.
            if (recordeExistsInDB)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// Writes every non-key column from the fields, sending booleans as 1 or 0 to match how
        /// Load reads them back. When asked, NewRevision runs first, before the lock is taken.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string query = "UPDATE aircarttemplates SET manufacturer=@manufacturer,description=@description,model=@model,machinecontrollertypeid=@machinecontrollertypeid,obsolete=@obsolete,deleted=@deleted " +
                " WHERE aircarttemplateid=@aircarttemplateid;";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@model", _Model);
                        command.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        command.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
                        long intvalue = _Obsolete ? 1 : 0; command.Parameters.AddWithValue("@obsolete", intvalue);
                        intvalue = Deleted ? 1 : 0; command.Parameters.AddWithValue("@deleted", intvalue);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
            }

            // The event is raised after the lock is released, and only when DBInfo has an event
            // source; without one the write still happens and nobody is told.
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.AirCartTemplate_Changed(_AirCartTemplateID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// Uses the same column mapping as UpdateSaved, including the ID assigned in SaveObject,
        /// but reports the change to listeners as Create.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                string query = "INSERT INTO aircarttemplates (aircarttemplateid,obsolete,manufacturer,description,model,machinecontrollertypeid,deleted) " +
                "VALUES (@aircarttemplateid,@obsolete,@manufacturer,@description,@model,@machinecontrollertypeid,@deleted);";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@model", _Model);
                        command.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        command.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
                        long intvalue = _Obsolete ? 1 : 0; command.Parameters.AddWithValue("@obsolete", intvalue);
                        intvalue = Deleted ? 1 : 0; command.Parameters.AddWithValue("@deleted", intvalue);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
            }

            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.AirCartTemplate_Changed(_AirCartTemplateID, CREventTypeVerb.Create);
            }
        }

        public void Delete() { Delete(true); }
        /// <summary>
        /// Soft delete: the row is only flagged deleted = 1, so Load still finds it, while the
        /// AirCartTemplate_Manager listing leaves it out.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // The ID is copied here because ClearObject below resets _AirCartTemplateID to
            // Guid.Empty, and the Destroy event still needs the original value.
            Guid id = _AirCartTemplateID;

            lock (typeof(DatabaseLocker))
            {
                string query = "Update aircarttemplates set deleted = 1 WHERE aircarttemplateid=@aircarttemplateid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(query, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
                        command.ExecuteNonQuery();
                        // Once cleared, the object holds defaults with ExistsInDatabase false;
                        // Deleted is set to true afterwards, so the cleared object still reports
                        // itself as deleted.
                        ClearObject();
                    }
                    connection.Close();
                }
            }
            this.Deleted = true;

            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.AirCartTemplate_Changed(id, CREventTypeVerb.Destroy);
            }
        }

        /// <summary>
        /// Orders by Manufacturer and then by Model, using culture-sensitive string.Compare. For
        /// example, ("Acme", "B") against ("Acme", "A") has equal manufacturers, so the model
        /// comparison decides and the result is positive. AirCartTemplate_Manager sorts its list
        /// with this method, and a null obj2 throws.
        /// </summary>
        public int CompareTo(AirCartTemplate obj2)
        {
            int returnresult = string.Compare(this.Manufacturer, obj2.Manufacturer);
            if (returnresult != 0)
            {
                return returnresult;
            }
            return string.Compare(this.Model, obj2.Model);
        }

    }
}
