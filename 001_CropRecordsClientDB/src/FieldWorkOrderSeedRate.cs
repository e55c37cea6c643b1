/*
 * Maps one row of the fieldworkorderseedrates SQLite table to an object that can load, save and
 * soft-delete itself, and raises a change event after each write when an event source is attached.
 * Save first queries for the row's ID and then runs an UPDATE or an INSERT. Delete only sets the
 * deleted flag to 1. Each database step opens its own connection inside
 * lock(typeof(DatabaseLocker)), so it is serialized against any other code in the process that
 * locks the same type. FieldWorkOrderSeedRate_FastUpdate holds the same columns as plain fields
 * and writes them with INSERT OR REPLACE through a shared, reusable command, so received revisions
 * can be applied in bulk.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsPCL;

using Newtonsoft.Json;

using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Column values are held as properties, and the related variety objects are rebuilt from their
    /// stored IDs on demand rather than kept. Guid.Empty and "" mark unset values, which
    /// CropAndVarietyString and Load rely on.
    /// </summary>
    public class FieldWorkOrderSeedRate : BaseRow, IFieldWorkOrderSeedRate, IFieldWorkOrderSeedRateProperties
    {
        #region Variables

        /// <summary>
        /// Returns the primary key of this row. It stays Guid.Empty until Save assigns one or Load
        /// finds a row.
        /// </summary>
        public override Guid RowID()
        {
            return FieldWorkOrderSeedRateID;
        }

        public Guid FieldWorkOrderSeedRateID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;

        public double Rate { get; set; }

        public string RateUnit { get; set; } = "";

        public double TotalRequired { get; set; }

        public string TotalRequiredUnit { get; set; } = "";
        public Guid CropPlantingVarietyID { get; set; } = Guid.Empty;

        public Guid CropVarietyID { get; set; } = Guid.Empty;

        public string CropVarietyName { get; set; } = "";

        /// <summary>
        /// Every read builds a new CropPlantingVariety from DBInfo and the stored ID, so nothing is
        /// cached and two reads give two separate instances. Assigning null leaves
        /// CropPlantingVarietyID unchanged.
        /// </summary>
        public CropPlantingVariety CropPlantingVariety
        {
            get { return new CropPlantingVariety(DBInfo, CropPlantingVarietyID); }
            set
            {
                if (value != null)
                {
                    CropPlantingVarietyID = value.CropPlantingVarietyID;
                }
            }
        }

        /// <summary>
        /// Like CropPlantingVariety, a new instance is built on each read and a null assignment is
        /// ignored.
        /// </summary>
        public CropVariety CropVariety
        {
            get { return new CropVariety(DBInfo, CropVarietyID); }
            set { if (value != null) { CropVarietyID = value.CropVarietyID; } }
        }



        #endregion Variables

        /// <summary>
        /// Picks a display string by priority: a linked CropVariety first, then the free-text
        /// CropVarietyName, then the CropPlantingVariety. For example, with CropVarietyID empty and
        /// CropVarietyName "Early", the result is "Early" and no variety object is built. Only the
        /// first and last branches construct objects from the stored IDs.
        /// </summary>
        public string CropAndVarietyString
        {
            get {
                if (CropVarietyID != Guid.Empty)
                {
                    return CropVariety.CropAndVarietyString;
                }
                else if (CropVarietyName != "")
                {
                    return CropVarietyName;
                } else {
                    return this.CropPlantingVariety.CropAndVarietyPlantedString;
                } 
            }
        }



        #region Constructor

        /// <summary>
        /// Creates an unsaved row with all IDs empty; Save gives it a new ID later.
        /// </summary>
        public FieldWorkOrderSeedRate(DBInfo dbinfo)
        {
            init();

            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row at once. If the ID is empty or no row matches, the object is cleared
        /// instead, so callers can check FieldWorkOrderSeedRateID afterwards to tell whether the
        /// row was found.
        /// </summary>
        public FieldWorkOrderSeedRate(DBInfo dbinfo, Guid FieldWorkOrderSeedRateID)
        {
            init();

            DBInfo = dbinfo;

            Load(FieldWorkOrderSeedRateID);
        }

        /// <summary>
        /// Sets the table and object names the base row uses. Both constructors call it before
        /// DBInfo is assigned.
        /// </summary>
        private void init()
        {
            TableName = "fieldworkorderseedrates";
            ObjectName = "fieldworkorderseedrate";
        }

        #endregion Constructor

        #region Save

        /// <summary>
        /// Writes without recording a new revision, which fits callers that already hold one, such
        /// as the sync factory's ProcessRevision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);

        }

        /// <summary>
        /// Writes and records a new revision first, through NewRevision in UpdateSaved or
        /// InsertNew.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Chooses between UPDATE and INSERT by looking up the ID first. An empty ID is replaced
        /// with a fresh Guid, so a new object takes the INSERT path.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (FieldWorkOrderSeedRateID == Guid.Empty) { FieldWorkOrderSeedRateID = Guid.NewGuid(); }

            bool saved = false;

            // The existence check runs under the shared lock on its own connection. The lock is
            // released before the write, and UpdateSaved or InsertNew takes it again.
            lock (typeof(DatabaseLocker))
            {

                string sql = "SELECT fieldworkorderseedrateid FROM fieldworkorderseedrates WHERE fieldworkorderseedrateid=@fieldworkorderseedrateid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {

                    connection.Open();

                    command.Parameters.AddWithValue("@fieldworkorderseedrateid", FieldWorkOrderSeedRateID);

                    using (SRSQLiteDataAdapter adapterCheckIfAlreadyExists = new SRSQLiteDataAdapter(command, TimingLogger))
                    {
                        DataTable dtCheckIfAlreadyExists = new DataTable();
                        adapterCheckIfAlreadyExists.Fill(dtCheckIfAlreadyExists);
                        // Any returned row counts as existing, including one already flagged
                        // deleted. Saving an object whose ID belongs to a soft-deleted row
                        // therefore updates that row instead of inserting a new one.
                        if (dtCheckIfAlreadyExists != null && dtCheckIfAlreadyExists.Rows.Count > 0)
                        {
                            saved = true;
                        }
                    }
                    connection.Close();
                }
            }

            //Calling this not within the lock above since this function does its own thing

            if (saved)
            {
                //UPDATE
                UpdateSaved(AddRevision);
            }
            else
            {
                //INSERT NEW
                InsertNew(AddRevision);
            }

        }

        #endregion Save

        #region Load

        public bool Reload()
        {
            return Load(FieldWorkOrderSeedRateID);
        }

        /// <summary>
        /// Fills every column property from the first matching row and returns true; an empty ID
        /// skips the query entirely. When nothing is found, ClearObject resets all fields including
        /// the ID, so a later Save would insert the data under a new Guid.
        /// </summary>
        public bool Load(Guid FieldWorkOrderSeedRateIDToLoad)
        {
            bool dataFound = false;

            if (FieldWorkOrderSeedRateIDToLoad != Guid.Empty)
            {

                lock (typeof(DatabaseLocker))
                {

                    string sql = "SELECT * FROM fieldworkorderseedrates WHERE fieldworkorderseedrateid=@fieldworkorderseedrateid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (var command = new SQLiteCommand(sql, connection))
                        {

                            command.Parameters.AddWithValue("@fieldworkorderseedrateid", FieldWorkOrderSeedRateIDToLoad);


                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {

                                    DataRow row = dt.Rows[0];

                                    FieldWorkOrderSeedRateID = FieldWorkOrderSeedRateIDToLoad;

                                    // The casts need the stored types to match exactly: Guid for
                                    // IDs, double for the numbers and Int64 for deleted. A NULL
                                    // (DBNull) in any of these columns makes the cast throw
                                    // InvalidCastException.
                                    FieldWorkOrderID = (Guid)row["fieldworkorderid"];
                                    Rate = (double)row["rate"];
                                    // DBNull.ToString() gives "", so a NULL text column becomes an
                                    // empty string instead of throwing.
                                    RateUnit = row["rateunit"].ToString();
                                    TotalRequired = (double)row["totalrequired"];
                                    TotalRequiredUnit = row["totalrequiredunit"].ToString();


                                    CropPlantingVarietyID = (Guid)row["cropplantingvarietyid"];
                                    // deleted is stored as an integer, and any non-zero value
                                    // counts as deleted.
                                    Int64 deletedint = (Int64)row["deleted"];
                                    Deleted = (deletedint == 0 ? false : true);
                                    CropVarietyID = (Guid)row["cropvarietyid"];
                                    CropVarietyName = row["cropvarietyname"].ToString();


                                    dataFound = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }


                }//lock

            }//guid!=empty

            if (!dataFound)
            {
                ClearObject();
            }

            return dataFound;
        }

        #endregion Load

        #region SaveKnown

        /// <summary>
        /// Overwrites every column except the key with the current property values, including
        /// deleted. A save with Deleted false therefore also resets deleted to 0 on a previously
        /// deleted row.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // The revision is recorded before the lock is taken and the row is written.
                NewRevision();
            }



            lock (typeof(DatabaseLocker))
            {

                string sql = "UPDATE fieldworkorderseedrates SET fieldworkorderid=@fieldworkorderid,rate=@rate,rateunit=@rateunit,totalrequired=@totalrequired,totalrequiredunit=@totalrequiredunit,cropplantingvarietyid=@cropplantingvarietyid,cropvarietyid=@cropvarietyid,cropvarietyname=@cropvarietyname,deleted=@deleted  WHERE fieldworkorderseedrateid=@fieldworkorderseedrateid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {

                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        command.Parameters.AddWithValue("@rate", Rate);
                        command.Parameters.AddWithValue("@rateunit", RateUnit);
                        command.Parameters.AddWithValue("@totalrequired", TotalRequired);
                        command.Parameters.AddWithValue("@totalrequiredunit", TotalRequiredUnit);
                        command.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        command.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        command.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);

                        // Deleted is stored as 1 or 0, the encoding Load reads back.
                        Int64 deleteint = (Deleted ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", deleteint);

                        command.Parameters.AddWithValue("@fieldworkorderseedrateid", FieldWorkOrderSeedRateID);

                        command.ExecuteNonQuery();

                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
            }

            // The Update event fires only when an event source is attached, and only after the
            // lock has been released.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FieldWorkOrderSeedRate_Changed(FieldWorkOrderID, FieldWorkOrderSeedRateID, Guid.Empty, CREventTypeVerb.Update);
            }

        }

        /// <summary>
        /// Inserts all ten columns. The parameters are added in a different order than in the SQL,
        /// but binding is by name, so only the names have to match.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {

                string sql = "INSERT INTO fieldworkorderseedrates (fieldworkorderseedrateid,fieldworkorderid,rate,rateunit,totalrequired,totalrequiredunit,cropplantingvarietyid,deleted,cropvarietyid,cropvarietyname) VALUES (@fieldworkorderseedrateid,@fieldworkorderid,@rate,@rateunit,@totalrequired,@totalrequiredunit,@cropplantingvarietyid,@deleted,@cropvarietyid,@cropvarietyname);";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                    {

                        command.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderID);
                        command.Parameters.AddWithValue("@rate", Rate);
                        command.Parameters.AddWithValue("@rateunit", RateUnit);
                        command.Parameters.AddWithValue("@totalrequired", TotalRequired);
                        command.Parameters.AddWithValue("@totalrequiredunit", TotalRequiredUnit);
                        command.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);

                        Int64 deleteint = (Deleted ? 1 : 0);
                        command.Parameters.AddWithValue("@deleted", deleteint);

                        command.Parameters.AddWithValue("@fieldworkorderseedrateid", FieldWorkOrderSeedRateID);

                        command.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        command.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);

                        command.ExecuteNonQuery();


                    }
                    connection.Close();
                }
                ExistsInDatabase = true;

                // Unlike UpdateSaved, this method raises the Create event while the lock is still
                // held.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldWorkOrderSeedRate_Changed(FieldWorkOrderID, FieldWorkOrderSeedRateID, Guid.Empty, CREventTypeVerb.Create);
                }

            }
        }

        #endregion SaveKnown

        #region Other

        /// <summary>
        /// Resets every column property to its empty value. It is called when Load finds nothing
        /// and by Delete after its UPDATE.
        /// </summary>
        private void ClearObject()
        {
            FieldWorkOrderSeedRateID = Guid.Empty;

            FieldWorkOrderID = Guid.Empty;
            Rate = 0;
            RateUnit = "";
            TotalRequired = 0;
            TotalRequiredUnit = "";
            CropPlantingVarietyID = Guid.Empty;
            CropVarietyID = Guid.Empty;
            CropVarietyName = "";
            Deleted = false;
        }

        #endregion Other

        #region Delete

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Marks the row deleted rather than removing it, so Load still finds the row and reports
        /// Deleted as true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // The IDs are copied first because ClearObject, inside the lock, empties them, and the
            // Destroy event still needs them.
            Guid fieldworkorderid = FieldWorkOrderID;
            Guid fieldworkorderseedrateid = FieldWorkOrderSeedRateID;

            lock (typeof(DatabaseLocker))
            {

                string sql = "Update fieldworkorderseedrates set deleted=1 WHERE fieldworkorderseedrateid=@fieldworkorderseedrateid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {

                    connection.Open();

                    // With an empty ID the UPDATE matches no row, yet the object is still cleared
                    // and the event is still raised.
                    command.Parameters.AddWithValue("@fieldworkorderseedrateid", FieldWorkOrderSeedRateID);

                    command.ExecuteNonQuery();

                    ClearObject();

                    connection.Close();
                }

            }

            // Set after clearing, so the object ends with empty IDs and Deleted true.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FieldWorkOrderSeedRate_Changed(fieldworkorderid, fieldworkorderseedrateid, Guid.Empty, CREventTypeVerb.Destroy);
            }

        }

        #endregion Delete
    }

    /// <summary>
    /// Holds one row's values as public fields with no database link. Sync code can collect many of
    /// these and write them in a batch through FastInsert2.
    /// </summary>
    public class FieldWorkOrderSeedRate_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region Variables

        public Guid UniqueRowID
        {
            get { return FieldWorkOrderSeedRateID; }
        }

        /// <summary>
        /// Also serves as the sort key in CompareTo and is passed to ToDatabaseRevisionFast by the
        /// sync factory.
        /// </summary>
        public string TableName { get; set; } = "fieldworkorderseedrates";

        public Guid FieldWorkOrderSeedRateID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public double Rate;
        public string RateUnit = "";
        public double TotalRequired;

        public string TotalRequiredUnit = "";
        public Guid CropPlantingVarietyID = Guid.Empty;
        public Guid CropVarietyID = Guid.Empty;
        public string CropVarietyName = "";
        public bool Deleted;
        #endregion Variables


        #region FastInsert


        /// <summary>
        /// Writes this row with INSERT OR REPLACE, so a row that clashes on a unique key is
        /// replaced instead of rejected. With ReuseCommand false, it disposes any previous Cmd1 and
        /// builds a fresh command with the ten parameters. With ReuseCommand true, it uses Cmd1 as
        /// it is and only sets the values, so the previous call on that wrapper must have prepared
        /// this same statement. Passing any other wrapper type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite PT = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand c = PT.Cmd1;

            if (ReuseCommand == false)
            {
                if (PT.Cmd1 == null)
                {
                    PT.Cmd1 = PT.Connection.CreateCommand();
                }
                else
                {
                    PT.Cmd1.Dispose();
                    PT.Cmd1 = PT.Connection.CreateCommand();
                }

                c = PT.Cmd1;

                c.Parameters.Clear();

                string sql = "INSERT OR REPLACE INTO fieldworkorderseedrates (fieldworkorderseedrateid,fieldworkorderid,rate,rateunit,totalrequired,totalrequiredunit,cropplantingvarietyid,deleted,cropvarietyid,cropvarietyname) VALUES (@fieldworkorderseedrateid,@fieldworkorderid,@rate,@rateunit,@totalrequired,@totalrequiredunit,@cropplantingvarietyid,@deleted,@cropvarietyid,@cropvarietyname);";
                c.CommandText = sql;

                SQLiteParameter parFieldWorkOrderSeedRateID = c.CreateParameter();
                SQLiteParameter parFieldWorkOrderID = c.CreateParameter();
                SQLiteParameter parRate = c.CreateParameter();
                SQLiteParameter parRateUnit = c.CreateParameter();
                SQLiteParameter parTotalRequired = c.CreateParameter();
                SQLiteParameter parTotalRequiredUnit = c.CreateParameter();
                SQLiteParameter parCropPlantingVarietyID = c.CreateParameter();
                SQLiteParameter parDeleted = c.CreateParameter();
                SQLiteParameter parCropVarietyID = c.CreateParameter();
                SQLiteParameter parCropVarietyName = c.CreateParameter();

                parFieldWorkOrderSeedRateID.ParameterName = "@fieldworkorderseedrateid";
                parFieldWorkOrderID.ParameterName = "@fieldworkorderid";
                parRate.ParameterName = "@rate";
                parRateUnit.ParameterName = "@rateunit";
                parTotalRequired.ParameterName = "@totalrequired";
                parTotalRequiredUnit.ParameterName = "@totalrequiredunit";
                parCropPlantingVarietyID.ParameterName = "@cropplantingvarietyid";
                parDeleted.ParameterName = "@deleted";
                parCropVarietyID.ParameterName = "@cropvarietyid";
                parCropVarietyName.ParameterName = "@cropvarietyname";

                // The order of these Add calls fixes the indexes 0 to 9 used below. Reordering
                // them would bind values to the wrong columns.
                c.Parameters.Add(parFieldWorkOrderSeedRateID);
                c.Parameters.Add(parFieldWorkOrderID);
                c.Parameters.Add(parRate);
                c.Parameters.Add(parRateUnit);
                c.Parameters.Add(parTotalRequired);
                c.Parameters.Add(parTotalRequiredUnit);
                c.Parameters.Add(parCropPlantingVarietyID);
                c.Parameters.Add(parDeleted);
                c.Parameters.Add(parCropVarietyID);
                c.Parameters.Add(parCropVarietyName);
            }

            // Values are set by position, matching the Add order above, not by parameter name.
            c.Parameters[0].Value = FieldWorkOrderSeedRateID;
            c.Parameters[1].Value = FieldWorkOrderID;
            c.Parameters[2].Value = Rate;
            c.Parameters[3].Value = RateUnit;
            c.Parameters[4].Value = TotalRequired;
            c.Parameters[5].Value = TotalRequiredUnit;
            c.Parameters[6].Value = CropPlantingVarietyID;

            // Uses the same 1 or 0 encoding that Load reads back.
            Int64 deleteint = (Deleted ? 1 : 0);
            c.Parameters[7].Value = deleteint;
            c.Parameters[8].Value = CropVarietyID;
            c.Parameters[9].Value = CropVarietyName;

            c.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders rows only by table name, using a logical string comparison. Rows of the same
        /// table compare equal, so sorting groups them by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

        #endregion FastInsert
    }

    /// <summary>
    /// Carries the seed-rate and work-order IDs of a change; only the fields are defined here.
    /// </summary>
    public class FieldWorkOrderSeedRate_EventArgs : CR_EventArgs
    {
        #region Variables

        public Guid FieldWorkOrderID = Guid.Empty;

        public Guid FieldWorkOrderSeedRateID = Guid.Empty;

        #endregion Variables
    }
}
