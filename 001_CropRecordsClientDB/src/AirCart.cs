/*
 * Maps one row of the aircarts table to an object that loads, saves and soft-deletes itself
 * through SQLite. A constructor given an ID calls Load, which fills the fields or resets them
 * through ClearObject when no row matches. SaveObject checks whether a row with the current ID
 * exists and then calls UpdateSaved or InsertNew. Each database step in this class runs inside a
 * lock on typeof(DatabaseLocker) with its own short-lived connection. Writes and deletes raise
 * AirCart_Changed on DBInfo.CREventSource when one is set. Child machine controllers and tank
 * configurations are fetched through AirCart_Manager.
 */
using System;

using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using SkiaSharp;
using Database = CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class AirCart : BaseRow , CropRecordsPCL.Models.IAirCart
    {

        /// <summary>
        /// Returns the primary key, so code that handles rows generically identifies this row by
        /// AirCartID.
        /// </summary>
        public override Guid RowID()
        {
            return _AirCartID;
        }
        public Guid AirCartID
        {
            set { _AirCartID = value; }
            get { return _AirCartID; }
        }
        public string Manufacturer
        {
            set { _Manufacturer = value; }
            get { return _Manufacturer; }
        }
        public string Description
        {
            set { _Description = value; }
            get { return _Description; }
        }
        public string Model
        {
            set { _Model = value; }
            get { return _Model; }
        }
        public Guid MachineControllerTypeID
        {
            set { _MachineControllerTypeID = value; }
            get { return _MachineControllerTypeID; }
        }
        public Guid AirCartTemplateID
        {
            set { _AirCartTemplateID = value; }
            get { return _AirCartTemplateID; }
        }
        public Guid EquipmentID
        {
            set { _EquipmentID = value; }
            get { return _EquipmentID; }
        }
        public string FilePrefix
        {
            set { _FilePrefix = value; }
            get { return _FilePrefix; }
        }

        

        /// <summary>
        /// These defaults match what ClearObject restores, so a new object and one whose load
        /// failed look the same: empty IDs and empty strings.
        /// </summary>
        Guid _AirCartID = Guid.Empty;
        string _Manufacturer = "";
        string _Model = "";
        Guid _MachineControllerTypeID = Guid.Empty;

        string _Description = "";
        Guid _AirCartTemplateID = Guid.Empty;
        Guid _EquipmentID = Guid.Empty;

        string _FilePrefix = "";


        /// <summary>
        /// Creates an unsaved object; AirCartID stays Guid.Empty until SaveObject assigns a new
        /// Guid.
        /// </summary>
        public AirCart(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;

        }
        /// <summary>
        /// Loads the row with the given ID; if the ID is Guid.Empty or no row matches, the object
        /// is left cleared with ExistsInDatabase false.
        /// </summary>
        public AirCart(DBInfo dbinfo, Guid aircartID)
        {
            init();
            DBInfo = dbinfo;
            Load(aircartID);


        }
        /// <summary>
        /// Sets the table and object names held by the base row; both constructors call it before
        /// anything else.
        /// </summary>
        void init()
        {
            TableName = "aircarts";
            ObjectName = "aircart";
        }
        /// <summary>
        /// Returns true only when a row was found; an empty ID skips the query and counts as not
        /// found.
        /// </summary>
        bool Load(Guid aircartID)
        {
            bool b = false;
            if (aircartID != Guid.Empty)
            {
                string SQL = "SELECT * FROM aircarts WHERE aircartid=@aircartid";
                // Every database method in this class takes this same lock, so reads and writes
                // made through this class do not overlap within the process.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
                        {
                            command.Parameters.AddWithValue("@aircartid", aircartID);
                            using (SQLiteWrapper.SRSQLiteDataAdapter adapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapter.Fill(dt);
                                // Only the first matching row is used.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _AirCartID = aircartID;
                                    _Manufacturer = dr["manufacturer"].ToString();
                                    _AirCartID = aircartID;
                                    _Description = dr["description"].ToString();
                                    _AirCartID = aircartID;
                                    _Model = dr["model"].ToString();
                                    _AirCartID = aircartID;
                                    // The Guid columns are cast directly, so a NULL in any of them
                                    // throws InvalidCastException here rather than becoming
                                    // Guid.Empty.
                                    _MachineControllerTypeID = (Guid)dr["machinecontrollertypeid"];
                                    _AirCartID = aircartID;
                                    _AirCartTemplateID = (Guid)dr["aircarttemplateid"];
                                    _AirCartID = aircartID;
                                    _EquipmentID = (Guid)dr["equipmentid"];
                                    _AirCartID = aircartID;
                                    _FilePrefix = dr["fileprefix"].ToString();

                                    // The deleted flag is read as a 64-bit integer; any non-zero
                                    // value, such as 1, means deleted.
                                    long lDeleted = (long)dr["deleted"];
                                    Deleted = lDeleted == 0 ? false : true;

                                    ExistsInDatabase = true;

                                    b = true;
                                }

                            }

                        }
                        connection.Close();
                    }
                }


            }
            // On a miss every field is reset, so no values from an earlier state remain.
            if (!b) { ClearObject(); };


            return b;


        }
        private void ClearObject()
        {

            _AirCartID = Guid.Empty;
            _Manufacturer = "";
            _Description = "";
            _Model = "";
            _MachineControllerTypeID = Guid.Empty;
            _AirCartTemplateID = Guid.Empty;
            _EquipmentID = Guid.Empty;
            _FilePrefix = "";

            ExistsInDatabase = false;
            Deleted = false;

        }
        /// <summary>
        /// Writes the row and records a new revision before the write.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Writes the row without calling NewRevision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        public void SaveObject(bool AddRevision)
        {
            // A new object gets its ID here, before the existence check, so the check finds
            // nothing for a fresh Guid and the row is inserted.
            if (_AirCartID == Guid.Empty) { _AirCartID = Guid.NewGuid(); }

            bool b = false;
            lock (typeof(DatabaseLocker))
            {
                // The lookup does not filter on deleted, so a soft-deleted row with this ID is
                // updated rather than inserted again.
                string SQL = "Select aircartid From aircarts WHERE aircartid = @aircartid";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@aircartid", _AirCartID);
                        using (SQLiteWrapper.SRSQLiteDataAdapter adapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                b = true;
                            }
                        }
                    }
                    connection.Close();
                }

            }


            if (b)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);

            }
        }

        /// <summary>
        /// Overwrites every column of the existing row, including deleted, then reports an Update
        /// event with the row and equipment IDs.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {
            // The revision is created before the row is written.
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                string SQL = "UPDATE aircarts SET manufacturer=@manufacturer,description=@description,model=@model,machinecontrollertypeid=@machinecontrollertypeid,aircarttemplateid=@aircarttemplateid,equipmentid=@equipmentid,fileprefix=@fileprefix,deleted=@deleted  WHERE aircartid=@aircartid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
                    {
                        command.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@model", _Model);
                        command.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        command.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
                        command.Parameters.AddWithValue("@equipmentid", _EquipmentID);
                        command.Parameters.AddWithValue("@fileprefix", _FilePrefix);
                        command.Parameters.AddWithValue("@aircartid", _AirCartID);
                        // Deleted is stored as 1 or 0.
                        long lDeleted = (Deleted == true ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", lDeleted);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.AirCart_Changed(_AirCartID, _EquipmentID, CREventTypeVerb.Update); }

            }
            
        }

        /// <summary>
        /// Inserts the row with every column taken from the fields, then reports a Create event;
        /// SaveObject calls it only after finding no row with this ID.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                string SQL = "INSERT INTO aircarts (aircartid,manufacturer,description,model,machinecontrollertypeid,aircarttemplateid,equipmentid,fileprefix,deleted) VALUES (@aircartid,@manufacturer,@description,@model,@machinecontrollertypeid,@aircarttemplateid,@equipmentid,@fileprefix,@deleted);";


                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
                    {
                        command.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@model", _Model);
                        command.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        command.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
                        command.Parameters.AddWithValue("@equipmentid", _EquipmentID);
                        command.Parameters.AddWithValue("@fileprefix", _FilePrefix);
                        command.Parameters.AddWithValue("@aircartid", _AirCartID);
                        long lDeleted = (Deleted == true ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", lDeleted);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.AirCart_Changed(_AirCartID, _EquipmentID, CREventTypeVerb.Create); }

            }

        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            // The IDs are copied before ClearObject empties the fields, so the Destroy event below
            // still carries the original air cart and equipment IDs.
            Guid EquipmentID = _EquipmentID;
            Guid AirCartID = _AirCartID;

            lock (typeof(DatabaseLocker))
            {
                // Only the deleted flag changes; the row's other columns stay in the table.
                string SQL = "Update aircarts set deleted = 1 WHERE aircartid=@aircartid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@aircartid", _AirCartID);
                        command.ExecuteNonQuery();
                        // ClearObject also sets Deleted and ExistsInDatabase to false.
                        ClearObject();
                    }
                    connection.Close();
                }

            }
            // Set after ClearObject so the cleared object still reports itself as deleted.
            Deleted = true;


            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.AirCart_Changed(AirCartID, EquipmentID, CREventTypeVerb.Destroy); }

        
        }





        /// <summary>
        /// Wraps the AirCart_Manager query and casts each controller to its interface;
        /// includeObsolete decides whether rows flagged obsolete are included.
        /// </summary>
        public List<CropRecordsPCL.Models.IAirCartMachineController> IAirCartMachineControllers(bool includeObsolete)
        {
            return AirCart_Manager.AirCartMachineControllers(this, includeObsolete).Cast<CropRecordsPCL.Models.IAirCartMachineController>().ToList();
        }


        /// <summary>
        /// Returns the non-deleted tank configurations of this air cart as interface instances.
        /// </summary>
        public List<CropRecordsPCL.Models.IAirCartTankConfiguration> IAirCartTankConfigurations()
        {
            return AirCart_Manager.AirCartTankConfigurations(this).Cast<CropRecordsPCL.Models.IAirCartTankConfiguration>().ToList();
        }

    }
}
