using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    /// <summary>
    /// AirDrill
    /// </summary>
    public class AirDrill : BaseRow, IAirDrill
    {
        #region "StandardFields"

        private Guid _AirDrillID = Guid.Empty;
        private Guid _AirDrillTemplateID = Guid.Empty;
        private Guid _EquipmentID = Guid.Empty;
        private string _Manufacturer = "";
        private string _Model = "";
        private string _DrillType = "";
        private string _AirDrillWidth = "";
        private double _RowSpacing;
        private string _Description = "";
        private string _RowSpacingUnit = "";


        public override Guid RowID()
        {
            return _AirDrillID;
        }

        public Guid AirDrillID
        {
            get
            {
                return _AirDrillID;
            }
            set
            {
                _AirDrillID = value;
            }
        }

        public Guid AirDrillTemplateID
        {
            get
            {
                return _AirDrillTemplateID;
            }
            set
            {
                _AirDrillTemplateID = value;
            }
        }
        public AirDrillTemplate AirDrillTemplate
        {
            get
            {
                // Each read builds a new AirDrillTemplate and loads it from the database; it is
                // not cached, so repeated reads cost a query each.
                return new AirDrillTemplate(DBInfo, _AirDrillTemplateID);
            }

            set
            {
                // Assigning null is ignored and leaves the current template ID unchanged.
                if (value != null)
                    _AirDrillTemplateID = value.AirDrillTemplateID;
            }
        }


        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        public string Manufacturer
        {
            get
            {
                return _Manufacturer;
            }
            set
            {
                _Manufacturer = value;
            }
        }

        public string Model
        {
            get
            {
                return _Model;
            }
            set
            {
                _Model = value;
            }
        }

        public string DrillType
        {
            get
            {
                return _DrillType;
            }
            set
            {
                _DrillType = value;
            }
        }

        public string AirDrillWidth
        {
            get
            {
                return _AirDrillWidth;
            }
            set
            {
                _AirDrillWidth = value;
            }
        }

        public double RowSpacing
        {
            get
            {
                return _RowSpacing;
            }
            set
            {
                _RowSpacing = value;
            }
        }

        public string RowSpacingUnit
        {
            get
            {
                return _RowSpacingUnit;
            }
            set
            {
                _RowSpacingUnit = value;
            }
        }


        public Guid EquipmentID
        { 
            get
            { return _EquipmentID;
            }
            set
            {
               _EquipmentID = value;
            }
        }

        #endregion



        #region "SuboprtingMethods"

        /// <summary>
        /// Create a new, empty AirDrill that uses the supplied database
        /// </summary>
        /// <param name="dbinfo">Database the AirDrill belongs to.</param>
        public AirDrill(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Create a new instance of this AirDrill, and load it from the supplied database
        /// </summary>
        /// <param name="dbinfo">Database to load AirDrill from.</param>
        /// <param name="airdrillID">ID of the AirDrill to load</param>
        public AirDrill(DBInfo dbinfo, Guid airdrillID)
        {
            init();
            DBInfo = dbinfo;

            Load(airdrillID);
        }



        private void init()
        {
            TableName = "airdrills";
            ObjectName = "airdrill";
        }//EndFunction init()


        /// <summary>
        /// Loads the database row with the matching airdrillid
        /// </summary>
        /// <param name="airdrillID">AirDrill ID of row to load</param>
        /// <returns>true if row is loaded successfully.  false if row not found or cannot be loaded for any other reason</returns>
        private bool Load(Guid airdrillID)
        {
            bool ret = false;
            if (airdrillID != Guid.Empty)
            {
                // A Guid.Empty ID skips the query entirely and falls through to ClearObject, so
                // the object comes back blank with ExistsInDatabase false.
                string cmdText = "SELECT * FROM airdrills WHERE airdrillid=@airdrillid";
                // Every read and write in this class takes the same process-wide lock on the
                // DatabaseLocker type, so a load never interleaves with a save on another thread
                // within this process.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(cmdText, conn))
                        {
                            command.Parameters.AddWithValue("@airdrillid", airdrillID);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first matching row is used; airdrillid is expected to
                                // be unique, so any later rows would be ignored.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _AirDrillID = airdrillID;
                                    // The direct Guid and double casts throw InvalidCastException
                                    // if the column holds NULL or another type, and that exception
                                    // escapes Load and the constructor.
                                    _AirDrillTemplateID = (Guid)dr["airdrilltemplateid"];
                                    _AirDrillID = airdrillID;
                                    _EquipmentID = (Guid)dr["equipmentid"];
                                    _AirDrillID = airdrillID;
                                    _Description = dr["description"].ToString();
                                    _AirDrillID = airdrillID;
                                    _Manufacturer = dr["manufacturer"].ToString();
                                    _AirDrillID = airdrillID;
                                    _Model = dr["model"].ToString();
                                    _AirDrillID = airdrillID;
                                    _DrillType = dr["drilltype"].ToString();
                                    _AirDrillID = airdrillID;
                                    _AirDrillWidth = dr["airdrillwidth"].ToString();
                                    _AirDrillID = airdrillID;
                                    _RowSpacing = (double)dr["rowspacing"];
                                    _AirDrillID = airdrillID;
                                    _RowSpacingUnit = dr["rowspacingunit"].ToString();
                                    // The deleted column is read as a 64-bit integer and any
                                    // non-zero value counts as deleted; this matches the 0 or 1
                                    // written by the save and delete paths.
                                    Int64 ideleted = (Int64)dr["deleted"];
                                    Deleted = (ideleted != 0);
                                    ExistsInDatabase = true;
                                    ret = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (!ret)
            {
                // On a miss the fields are reset, so a constructor given an unknown ID leaves
                // AirDrillID as Guid.Empty rather than the requested ID.
                ClearObject();
            }
            return ret;
        }//EndFunction Load()

        private void ClearObject()
        {
            // EquipmentID is not reset here, so after a failed load or a Delete it keeps its
            // previous value.
            _AirDrillID = Guid.Empty;
            _AirDrillTemplateID = Guid.Empty;

            _Description = "";
            _Manufacturer = "";
            _Model = "";
            _DrillType = "";
            _AirDrillWidth = "";
            _RowSpacing = 0.0;
            _RowSpacingUnit = "";

            ExistsInDatabase = false;
            Deleted = false;
        }//EndFunction

        #endregion

        /// <summary>
        /// Default save method.  Will add revision entry for this change.  If need to save but NOT add revision entry use SaveObject(false).
        /// </summary>
        public void Save()
        {
            // Saving from local edits records a revision so the change can be synced out.
            SaveObject(true);
        }


        /// <summary>
        /// This save method will save, but will NOT add revision row.
        /// </summary>
        /// <param name="rev">Revision that was received for this change</param>
        public void Save(Revision rev)
        {
            // The rev argument is not used; this overload exists so rows applied from received
            // revisions are stored without producing a new outgoing revision.
            SaveObject(false);
        }



        /// <summary>
        /// Inserts or updates this AirDrill row in the database table
        /// </summary>
        /// <param name="AddRevision">true to add a revision entry for this change</param>
        public void SaveObject(bool AddRevision)
        {
            //check if this is a new object and assign ID if needed
            if (_AirDrillID == Guid.Empty)
                _AirDrillID = Guid.NewGuid();

            //check if this object already exists in database
            bool bUpdateSaved = false;
            // The existence check and the later update or insert are under separate lock scopes,
            // so another thread could insert the same ID in between and the insert would then fail
            // on the key.
            lock (typeof(DatabaseLocker))
            {
                string selectQry = "Select airdrillid From airdrills WHERE airdrillid = @airdrillid";

                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new(selectQry, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrillid", _AirDrillID);
                        using (SRSQLiteDataAdapter da = new(command, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                bUpdateSaved = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }


            //determine if we need to update or insert
            if (bUpdateSaved)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }


        /// <summary>
        ///  Update this Air Drill row in the database table
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            //Add database revision before doing anything else so that it can use the old field values to fill the old values field
            if (AddRevision)
                NewRevision();


            //actually save the data
            lock (typeof(DatabaseLocker))
            {
                string cmdText = "UPDATE airdrills SET airdrilltemplateid=@airdrilltemplateid,equipmentid=@equipmentid,description=@description,manufacturer=@manufacturer,model=@model,drilltype=@drilltype,airdrillwidth=@airdrillwidth,rowspacing=@rowspacing,rowspacingunit=@rowspacingunit,deleted=@deleted " +
                                         " WHERE airdrillid=@airdrillid;";
                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new(cmdText, conn))
                    {
                        command.Parameters.AddWithValue("@airdrilltemplateid", _AirDrillTemplateID);
                        command.Parameters.AddWithValue("@equipmentid", _EquipmentID);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        command.Parameters.AddWithValue("@model", _Model);
                        command.Parameters.AddWithValue("@drilltype", _DrillType);
                        command.Parameters.AddWithValue("@airdrillwidth", _AirDrillWidth);
                        command.Parameters.AddWithValue("@rowspacing", _RowSpacing);
                        command.Parameters.AddWithValue("@rowspacingunit", _RowSpacingUnit);
                        command.Parameters.AddWithValue("@airdrillid", _AirDrillID);
                        Int64 iDeleted = (Deleted != false ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", iDeleted);

                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // ExistsInDatabase is set even if the UPDATE matched no rows, since
                // ExecuteNonQuery's count is not checked.
                ExistsInDatabase = true;
            }

            //fire database changed event
            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.AirDrill_Changed(_AirDrillID, _EquipmentID, CREventTypeVerb.Update);
        }//EndFunction UpdateSaved()


        /// <summary>
        /// Insert this Air Drill as a new row in the database table
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            //Add database revision before doing anything else so that it can use the old field values to fill the old values field=
            if (AddRevision)
                NewRevision();

            //save the data
            lock (typeof(DatabaseLocker))
            {
                string cmdText = "INSERT INTO airdrills (airdrillid,equipmentid,airdrilltemplateid,description,manufacturer,model,drilltype,airdrillwidth,rowspacing,rowspacingunit,deleted) "  +
                                               "VALUES (@airdrillid,@equipmentid,@airdrilltemplateid,@description,@manufacturer,@model,@drilltype,@airdrillwidth,@rowspacing,@rowspacingunit,@deleted);";
                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new(cmdText, conn))
                    {
                        command.Parameters.AddWithValue("@airdrilltemplateid", _AirDrillTemplateID);
                        command.Parameters.AddWithValue("@equipmentid", _EquipmentID);
                        command.Parameters.AddWithValue("@description", _Description);
                        command.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        command.Parameters.AddWithValue("@model", _Model);
                        command.Parameters.AddWithValue("@drilltype", _DrillType);
                        command.Parameters.AddWithValue("@airdrillwidth", _AirDrillWidth);
                        command.Parameters.AddWithValue("@rowspacing", _RowSpacing);
                        command.Parameters.AddWithValue("@rowspacingunit", _RowSpacingUnit);
                        command.Parameters.AddWithValue("@airdrillid", _AirDrillID);
                        Int64 iDeleted = (Deleted != false ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", iDeleted);

                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }

            //fire database changed event
            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.AirDrill_Changed(_AirDrillID, _EquipmentID, CREventTypeVerb.Create);

        }//EndFunction InsertNew()


        /// <summary>
        /// Marks this AirDrill as deleted and adds a revision entry
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }//EndFunction


        /// <summary>
        /// Marks this AirDrill as deleted
        /// </summary>
        public void Delete(bool AddRevision)
        {
            //Add database revision before doing anything else so that it can use the record's fields to fill the old values field=
            if (AddRevision)
                NewDeletedRevision();

            // The IDs are copied first because ClearObject empties _AirDrillID below, and the
            // Destroy event still needs the original IDs.
            Guid AirDrillIDOld = _AirDrillID;
            Guid EquipmentIDOld = _EquipmentID;

            //actually delete the row by updating the deleted column to 1
            lock (typeof(DatabaseLocker))
            {
                // This is a soft delete: the row stays in the table with deleted = 1, and listing
                // queries filter it out.
                string cmdText = "Update airdrills set deleted = 1 " +
                                 " WHERE airdrillid=@airdrillid";
                using (SQLiteConnection conn = new(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new(cmdText, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrillid", _AirDrillID);
                        command.ExecuteNonQuery();
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            //this object has been deleted, check boolean value property so we know
            Deleted = true;

            //fire database changed event
            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.AirDrill_Changed(AirDrillIDOld, EquipmentIDOld, CREventTypeVerb.Destroy);
        }//EndFunction Delete

        public List<IAirDrillConfig> IAirDrillConfigs()
        {
            // Lists only configs not marked deleted; the manager returns an empty list when the
            // query fails.
            return AirDrill_Manager.AirDrillConfigs(this).Cast<IAirDrillConfig>().ToList();
        }
    }//EndClass
}
