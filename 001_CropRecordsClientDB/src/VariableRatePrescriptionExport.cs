/*
 * Stores variable-rate prescription export records in the SQLite table
 * variablerateprescriptionexports and turns them into sync objects. VariableRatePrescriptionExport
 * loads one row by its ID and soft-deletes by setting the deleted column. It saves by first
 * probing for the row, then updating or inserting it. Each step opens its own connection inside
 * lock(typeof(DatabaseLocker)), and the in-memory fields are cleared when a load misses or a
 * delete runs. Writes that ask for a revision call the base row's NewRevision or
 * NewDeletedRevision first, and VariableRatePrescriptionExport_Changed is raised when an event
 * source is set. VariableRatePrescriptionExport_FastUpdate writes the same columns through INSERT
 * OR REPLACE on a reusable command, and VariableRatePrescriptionExport_Sync reloads the row a
 * revision names and copies it into a version-1 sync object.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data;

namespace CropRecordsClientDB
{
    #region VariableRatePrescriptionExportClass
    /// <summary>
    /// Row object for one export; RowID reports VariableRatePrescriptionExportID as its key, and
    /// every Guid stays Guid.Empty until loaded or assigned.
    /// </summary>
    public class VariableRatePrescriptionExport : BaseRow, IVariableRatePrescriptionExport
    {

        public override Guid RowID()
        {
            return this.VariableRatePrescriptionExportID;
        }
        /// <summary>
        /// Guid.Empty means no ID yet; SaveObject replaces it with a new Guid, and ClearObject sets
        /// it back to Empty when a load misses or a delete runs.
        /// </summary>
        public Guid VariableRatePrescriptionExportID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each get builds a new Field from DBInfo and the current FieldID, so edits to the
        /// returned object never change FieldID; assigning null is ignored and keeps the old ID.
        /// </summary>
        public Field Field
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }

        /// <summary>
        /// Interface form of Field; both the getters and the setters read and write the same
        /// FieldID.
        /// </summary>
        public IField IField
        {
            get
            {
                return new Field(DBInfo, FieldID);
            }
            set
            {
                if (value != null)
                {
                    FieldID = value.FieldID;
                }
            }
        }
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        /// <summary>
        /// Same pattern as Field: a new CropPlanting on each get, and only a non-null set changes
        /// CropPlantingID.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get
            {
                return new CropPlanting(this.DBInfo, CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }
        public ICropPlanting ICropPlanting
        {
            get
            {
                return new CropPlanting(this.DBInfo, CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingID = value.CropPlantingID;
                }
            }
        }
        public Guid VariableRatePrescriptionID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Same pattern again for FarmContactID; IFarmContact below shares the same field.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(this.DBInfo, FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }
        public IFarmContact IFarmContact
        {
            get
            {
                return new FarmContact(this.DBInfo, FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }
        /// <summary>
        /// Defaults to the current UTC time in ticks (100-nanosecond units), taken when the object
        /// is constructed, and is stored as a 64-bit integer.
        /// </summary>
        public long ExportTimeStampTicks { get; set; } = DateTime.UtcNow.Ticks;
        public string PrescriptionType { get; set; } = "";
        public string Description { get; set; } = "";
        public string ExportedCSV { get; set; } = "";
        /// <summary>
        /// Stored as an integer: Load maps 0 to false and any other value to true, and the save
        /// methods write 0 or 1.
        /// </summary>
        public bool Obsolete { get; set; } = false;
        public string PrescriptionFileName { get; set; } = "";
        public string DestinationFilePath { get; set; } = "";

        #region Constructor
        /// <summary>
        /// Builds an empty, unsaved export; no database access happens until Load or Save is
        /// called.
        /// </summary>
        public VariableRatePrescriptionExport(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads at once; if no row has this ID, Load clears the object, so
        /// VariableRatePrescriptionExportID ends up Guid.Empty rather than the requested value.
        /// </summary>
        public VariableRatePrescriptionExport(DBInfo dbinfo, Guid VariableRatePrescriptionExportID)
        {
            init();
            DBInfo = dbinfo;
            Load(VariableRatePrescriptionExportID);
        }
        /// <summary>
        /// Sets the table and object names on the base row; both constructors call this before
        /// anything else.
        /// </summary>
        private void init()
        {
            this.TableName = "variablerateprescriptionexports";
            this.ObjectName = "variablerateprescriptionexport";
        }
        #endregion

        #region Database Methods

        /// <summary>
        /// Saves with AddRevision false, so neither write path calls NewRevision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Saves and records a new revision first; the result is always true, and database errors
        /// propagate as exceptions.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Example: a new export with an empty ID gets a fresh Guid, the probe finds no row, and
        /// InsertNew runs; an export loaded from the table finds its row and goes to UpdateSaved.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            if (this.VariableRatePrescriptionExportID == Guid.Empty)
            {
                this.VariableRatePrescriptionExportID = Guid.NewGuid();
            }
            Boolean found = false;
            // Serializes this probe with every other block in the process that locks the same
            // DatabaseLocker type; the lock is released before the update or insert takes it
            // again.
            lock (typeof(DatabaseLocker))
            {

                string sql = "SELECT variablerateprescriptionexportid FROM variablerateprescriptionexports WHERE variablerateprescriptionexportid=@variablerateprescriptionexportid";

                // Each operation opens and closes its own connection from DBInfo.ConnectionString,
                // so no connection stays open between calls.
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand selectCommand = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        selectCommand.Parameters.AddWithValue("@variablerateprescriptionexportid", this.VariableRatePrescriptionExportID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(selectCommand, TimingLogger))
                        {
                            DataTable probeData = new DataTable();
                            // Only the row count matters here; found becomes true when at least
                            // one row has this ID.
                            adapter.Fill(probeData);
                            if (probeData != null)
                            {
                                if (probeData.Rows.Count > 0)
                                {
                                    found = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                }
            }
            if (found)
            {
                UpdateSaved(AddRevision);
                
            }
            else
            {
                InsertNew(AddRevision);
            }

            return true;
        }
        public bool Reload()
        {
            // Rereads the current ID; if the row is gone, the object is cleared and false is
            // returned.
            return Load(this.VariableRatePrescriptionExportID);
        }
        /// <summary>
        /// Returns true and sets ExistsInDatabase when the row is found; an empty ID skips the
        /// query, and any miss clears every data field.
        /// </summary>
        public bool Load(Guid VariableRatePrescriptionExportIDToLoad)
        {
            Boolean found = false;
            if (VariableRatePrescriptionExportIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM variablerateprescriptionexports WHERE variablerateprescriptionexportid=@variablerateprescriptionexportid";

                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand selectCommand = new SQLiteCommand(sql, cn))
                        {
                            selectCommand.Parameters.AddWithValue("@variablerateprescriptionexportid", VariableRatePrescriptionExportIDToLoad);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(selectCommand, TimingLogger))
                            {
                                DataTable probeData = new DataTable();
                                adapter.Fill(probeData);
                                if (probeData != null)
                                {
                                    if (probeData.Rows.Count > 0)
                                    {
                                        // Only the first row is read; every query in this class
                                        // selects by the ID column.
                                        DataRow row = probeData.Rows[0];

                                        this.VariableRatePrescriptionExportID = VariableRatePrescriptionExportIDToLoad;
                                        // Direct casts need the columns to come back as Guid and
                                        // Int64; a NULL or a value of another type throws
                                        // InvalidCastException.
                                        this.FarmID = (Guid)row["farmid"];
                                        this.FieldID = (Guid)row["fieldid"];
                                        this.CropPlantingID = (Guid)row["cropplantingid"];
                                        this.VariableRatePrescriptionID = (Guid)row["variablerateprescriptionid"];
                                        this.FarmContactID = (Guid)row["farmcontactid"];
                                        this.ExportTimeStampTicks = (Int64)row["exporttimestampticks"];
                                        this.PrescriptionType = row["prescriptiontype"].ToString();
                                        this.Description = row["description"].ToString();
                                        this.ExportedCSV = row["exportedcsv"].ToString();
                                        // Example: a stored obsolete of 0 gives false, while 1 or
                                        // 2 both give true; deleted below follows the same rule.
                                        Int64 oobsolete = (Int64)row["obsolete"];
                                        if (oobsolete == 0)
                                        {
                                            this.Obsolete = false;
                                        }
                                        else
                                        {
                                            this.Obsolete = true;
                                        }
                                        this.PrescriptionFileName = row["prescriptionfilename"].ToString();
                                        this.DestinationFilePath = row["destinationfilepath"].ToString();
                                        Int64 odeleted = (Int64)row["deleted"];
                                        if (odeleted == 0)
                                        {
                                            this.Deleted = false;
                                        }
                                        else
                                        {
                                            this.Deleted = true;
                                        }
                                        found = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            // A miss resets the object to its defaults, including the ID, so after a failed Reload
            // no data field keeps its earlier value.
            if (!found)
            {
                ClearObject();
            }
            return found;
        }

        /// <summary>
        /// Writes every column except the key, which selects the row; NewRevision runs before the
        /// write when a revision is requested.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE variablerateprescriptionexports SET farmid=@farmid,fieldid=@fieldid,cropplantingid=@cropplantingid,variablerateprescriptionid=@variablerateprescriptionid,farmcontactid=@farmcontactid,exporttimestampticks=@exporttimestampticks,prescriptiontype=@prescriptiontype,description=@description,exportedcsv=@exportedcsv,obsolete=@obsolete,prescriptionfilename=@prescriptionfilename,destinationfilepath=@destinationfilepath,deleted=@deleted " +
                    " WHERE variablerateprescriptionexportid=@variablerateprescriptionexportid;";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
                        cmd.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
                        cmd.Parameters.AddWithValue("@variablerateprescriptionid", this.VariableRatePrescriptionID);
                        cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        cmd.Parameters.AddWithValue("@exporttimestampticks", this.ExportTimeStampTicks);
                        cmd.Parameters.AddWithValue("@prescriptiontype", this.PrescriptionType);
                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@exportedcsv", this.ExportedCSV);
                        // Booleans are stored as 0 or 1 so that Load's zero test reads them back
                        // unchanged.
                        Int64 oobsolete = 0;
                        if (Obsolete)
                        {
                            oobsolete = 1;
                        }
                        cmd.Parameters.AddWithValue("@obsolete", oobsolete);
                        cmd.Parameters.AddWithValue("@prescriptionfilename", this.PrescriptionFileName);
                        cmd.Parameters.AddWithValue("@destinationfilepath", this.DestinationFilePath);
                        Int64 odeleted = 0;
                        if (Deleted)
                        {
                            odeleted = 1;
                        }
                        cmd.Parameters.AddWithValue("@deleted", odeleted);
                        cmd.Parameters.AddWithValue("@variablerateprescriptionexportid", this.VariableRatePrescriptionExportID);

                        cmd.ExecuteNonQuery();

                    }
                    cn.Close();

                }
                // Set after the write, while the lock is still held.
                ExistsInDatabase = true;

            }
            // The Update event is raised after the lock is released, and only when the database
            // info carries an event source.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VariableRatePrescriptionExport_Changed(VariableRatePrescriptionExportID, VariableRatePrescriptionID, CREventTypeVerb.Update);
            }
        }
        /// <summary>
        /// Inserts all fourteen columns, including the key; SaveObject calls this only after its
        /// probe found no row with this ID.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {

                string sql = "INSERT INTO variablerateprescriptionexports (" +
                    "variablerateprescriptionexportid," +
                    "farmid," +
                    "fieldid," +
                    "cropplantingid," +
                    "variablerateprescriptionid," +
                    "farmcontactid," +
                    "exporttimestampticks," +
                    "prescriptiontype," +
                    "description," +
                    "exportedcsv," +
                    "obsolete," +
                    "prescriptionfilename," +
                    "destinationfilepath," +
                    "deleted" +
                    ") VALUES (" +
                    "@variablerateprescriptionexportid," +
                    "@farmid," +
                    "@fieldid," +
                    "@cropplantingid," +
                    "@variablerateprescriptionid," +
                    "@farmcontactid," +
                    "@exporttimestampticks," +
                    "@prescriptiontype," +
                    "@description," +
                    "@exportedcsv," +
                    "@obsolete," +
                    "@prescriptionfilename," +
                    "@destinationfilepath," +
                    "@deleted" +
                    ");";


                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@variablerateprescriptionexportid", this.VariableRatePrescriptionExportID);
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
                        cmd.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
                        cmd.Parameters.AddWithValue("@variablerateprescriptionid", this.VariableRatePrescriptionID);
                        cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        cmd.Parameters.AddWithValue("@exporttimestampticks", this.ExportTimeStampTicks);
                        cmd.Parameters.AddWithValue("@prescriptiontype", this.PrescriptionType);
                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@exportedcsv", this.ExportedCSV);
                        Int64 oobsolete = 0;
                        if (Obsolete)
                        {
                            oobsolete = 1;
                        }
                        cmd.Parameters.AddWithValue("@obsolete", oobsolete);
                        cmd.Parameters.AddWithValue("@prescriptionfilename", this.PrescriptionFileName);
                        cmd.Parameters.AddWithValue("@destinationfilepath", this.DestinationFilePath);
                        Int64 odeleted = 0;
                        if (Deleted)
                        {
                            odeleted = 1;
                        }
                        cmd.Parameters.AddWithValue("@deleted", odeleted);
                        cmd.ExecuteNonQuery();
                        ExistsInDatabase = true;
                    }
                    cn.Close();
                }
                // Unlike in UpdateSaved, the Create event is raised while the lock is still held,
                // so its handlers run inside it.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.VariableRatePrescriptionExport_Changed(VariableRatePrescriptionExportID, VariableRatePrescriptionID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Resets every data field to its constructor default; the timestamp becomes the current
        /// time rather than the old value.
        /// </summary>
        private void ClearObject()
        {
            this.VariableRatePrescriptionExportID = Guid.Empty;
            this.FarmID = Guid.Empty;
            this.FieldID = Guid.Empty;
            this.CropPlantingID = Guid.Empty;
            this.VariableRatePrescriptionID = Guid.Empty;
            this.FarmContactID = Guid.Empty;
            this.ExportTimeStampTicks = DateTime.UtcNow.Ticks;
            this.PrescriptionType = "";
            this.Description = "";
            this.ExportedCSV = "";
            this.Obsolete = false;
            this.PrescriptionFileName = "";
            this.DestinationFilePath = "";
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return this.Delete(true);
        }

        /// <summary>
        /// Marks the row deleted instead of removing it, clears the object and raises a Destroy
        /// event; returns true whenever no exception is thrown.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            // Both IDs are copied before ClearObject sets them to Guid.Empty, so the event below
            // still names the deleted export and its prescription.
            Guid DeletedRevisionPlantingID = this.VariableRatePrescriptionExportID;
            Guid DeletedPrescriptionID = this.VariableRatePrescriptionID;
            lock (typeof(DatabaseLocker))
            {
                // Only the flag changes, so a later Load of this ID still finds the row and
                // reports Deleted as true.
                string sql = "Update variablerateprescriptionexports set deleted=1 WHERE variablerateprescriptionexportid=@variablerateprescriptionexportid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand deleteCommand = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        deleteCommand.Parameters.AddWithValue("@variablerateprescriptionexportid", this.VariableRatePrescriptionExportID);
                        deleteCommand.ExecuteNonQuery();
                        ClearObject();
                    }
                    cn.Close();
                }
            }
            // Set after ClearObject, which resets Deleted to false; the object ends with empty IDs
            // but Deleted true.
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.VariableRatePrescriptionExport_Changed(DeletedRevisionPlantingID, DeletedPrescriptionID, CREventTypeVerb.Destroy);
            }
            return true;
        }
        #endregion
    }
    #endregion VariableRatePrescriptionExport

    /// <summary>
    /// Field-only copy of an export used for bulk writes; it has no DBInfo, creates no revision and
    /// raises no events.
    /// </summary>
    public class VariableRatePrescriptionExport_FastUpdate : IBaseRow_FastUpdate
    {
        #region IBaseRow_FastUpdate Members

        public string TableName { get; set; } = "variablerateprescriptionexports";
        /// <summary>
        /// The key by which the fast-update list identifies this row.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return this.VariableRatePrescriptionExportID;
            }
        }
        /// <summary>
        /// Public fields rather than properties; their defaults match those of
        /// VariableRatePrescriptionExport.
        /// </summary>
        public Guid VariableRatePrescriptionExportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid VariableRatePrescriptionID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Int64 ExportTimeStampTicks = DateTime.UtcNow.Ticks;
        public string PrescriptionType = "";
        public string Description = "";
        public string ExportedCSV = "";
        public bool Obsolete = false;
        public string PrescriptionFileName = "";
        public string DestinationFilePath = "";
        public bool Deleted = false;

        /// <summary>
        /// Example: the first call passes ReuseCommand false, which replaces Cmd1 with a fresh
        /// command on the wrapper's connection and adds fourteen named parameters; later calls for
        /// rows of this table can pass true and only overwrite the parameter values.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite comm = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = comm.Cmd1;
            // With ReuseCommand true, Cmd1 must already hold this INSERT and its parameters from
            // an earlier call, because the values below are set by position.
            if (!ReuseCommand)
            {
                if (comm.Cmd1 == null)
                {
                    comm.Cmd1 = comm.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before it is replaced, so Cmd1 holds only
                    // one live command.
                    comm.Cmd1.Dispose();
                    comm.Cmd1 = comm.Connection.CreateCommand();
                }
                cmd = comm.Cmd1;
                cmd.Parameters.Clear();
                // With INSERT OR REPLACE, SQLite deletes any row that conflicts on a uniqueness
                // constraint and then inserts this one, so an existing key is overwritten instead
                // of failing.
                string sql = "INSERT OR REPLACE INTO variablerateprescriptionexports (" +
                    "variablerateprescriptionexportid," +
                    "farmid," +
                    "fieldid," +
                    "cropplantingid," +
                    "variablerateprescriptionid," +
                    "farmcontactid," +
                    "exporttimestampticks," +
                    "prescriptiontype," +
                    "description," +
                    "exportedcsv," +
                    "obsolete," +
                    "prescriptionfilename," +
                    "destinationfilepath," +
                    "deleted" +
                    ") VALUES (" +
                    "@variablerateprescriptionexportid," +
                    "@farmid," +
                    "@fieldid," +
                    "@cropplantingid," +
                    "@variablerateprescriptionid," +
                    "@farmcontactid," +
                    "@exporttimestampticks," +
                    "@prescriptiontype," +
                    "@description," +
                    "@exportedcsv," +
                    "@obsolete," +
                    "@prescriptionfilename," +
                    "@destinationfilepath," +
                    "@deleted" +
                    ");";

                cmd.CommandText = sql;
                SQLiteParameter param1 = cmd.CreateParameter();
                SQLiteParameter param2 = cmd.CreateParameter();
                SQLiteParameter param3 = cmd.CreateParameter();
                SQLiteParameter param4 = cmd.CreateParameter();
                SQLiteParameter param5 = cmd.CreateParameter();
                SQLiteParameter param6 = cmd.CreateParameter();
                SQLiteParameter param7 = cmd.CreateParameter();
                SQLiteParameter param8 = cmd.CreateParameter();
                SQLiteParameter param9 = cmd.CreateParameter();
                SQLiteParameter param10 = cmd.CreateParameter();
                SQLiteParameter param11 = cmd.CreateParameter();
                SQLiteParameter param12 = cmd.CreateParameter();
                SQLiteParameter param13 = cmd.CreateParameter();
                SQLiteParameter param14 = cmd.CreateParameter();

                param1.ParameterName = "@variablerateprescriptionexportid";
                param2.ParameterName = "@farmid";
                param3.ParameterName = "@fieldid";
                param4.ParameterName = "@cropplantingid";
                param5.ParameterName = "@variablerateprescriptionid";
                param6.ParameterName = "@farmcontactid";
                param7.ParameterName = "@exporttimestampticks";
                param8.ParameterName = "@prescriptiontype";
                param9.ParameterName = "@description";
                param10.ParameterName = "@exportedcsv";
                param11.ParameterName = "@obsolete";
                param12.ParameterName = "@prescriptionfilename";
                param13.ParameterName = "@destinationfilepath";
                param14.ParameterName = "@deleted";

                // Parameters are added in column order; the index-based assignments below depend
                // on this order.
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
                cmd.Parameters.Add(param6);
                cmd.Parameters.Add(param7);
                cmd.Parameters.Add(param8);
                cmd.Parameters.Add(param9);
                cmd.Parameters.Add(param10);
                cmd.Parameters.Add(param11);
                cmd.Parameters.Add(param12);
                cmd.Parameters.Add(param13);
                cmd.Parameters.Add(param14);
            }
            
            // Index 0 is the key and index 13 is deleted, matching the order in which the
            // parameters were added.
            cmd.Parameters[0].Value = this.VariableRatePrescriptionExportID;
            cmd.Parameters[1].Value = this.FarmID;
            cmd.Parameters[2].Value = this.FieldID;
            cmd.Parameters[3].Value = this.CropPlantingID;
            cmd.Parameters[4].Value = this.VariableRatePrescriptionID;
            cmd.Parameters[5].Value = this.FarmContactID;
            cmd.Parameters[6].Value = this.ExportTimeStampTicks;
            cmd.Parameters[7].Value = this.PrescriptionType;
            cmd.Parameters[8].Value = this.Description;
            cmd.Parameters[9].Value = this.ExportedCSV;
            cmd.Parameters[10].Value = this.Obsolete;
            cmd.Parameters[11].Value = this.PrescriptionFileName;
            cmd.Parameters[12].Value = this.DestinationFilePath;
            // Deleted is written as 0 or 1 so that Load's zero test reads it back.
            Int64 odeleted = 0;
            if (Deleted)
            {
                odeleted = 1;
            }
            cmd.Parameters[13].Value = odeleted;
            cmd.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Orders rows by TableName only, so two rows of this table compare as equal whatever their
        /// IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
        #endregion IBaseRow_FastUpdate Members
    }

    #region VariableRatePrescriptionExport EventArgs

    /// <summary>
    /// Carries the export ID together with the ID of its prescription.
    /// </summary>
    public class VariableRatePrescriptionExport_EventArgs : CR_EventArgs
    {
        public Guid VariableRatePrescriptionExportID = Guid.Empty;
        public Guid VariableRatePrescriptionID = Guid.Empty;
    }

    #endregion

    #region Sync Object

    #region VariableRatePrescriptionExport_Sync


    /// <summary>
    /// Sync handler for this table; LatestVersion 1 matches the single
    /// Obj_VariableRatePrescriptionExport_V1 shape that ToSyncObject builds.
    /// </summary>
    [Attribute_SyncObjectName_Revision("variablerateprescriptionexports")]
    public class VariableRatePrescriptionExport_Sync : IObj_Sync
    {
        public VariableRatePrescriptionExport_Sync()
        {
            ObjectName = "variablerateprescriptionexport";
            ObjectNamePlural = "variablerateprescriptionexports";
            LatestVersion = 1;
        }
        /// <summary>
        /// Loads the row the revision names; the ID is set again afterwards because a miss clears
        /// it, so the sync object still carries revision.RowID when the row no longer exists.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            VariableRatePrescriptionExport variablerateprescriptionexport = new VariableRatePrescriptionExport(revision.DBInfo, revision.RowID);
            variablerateprescriptionexport.VariableRatePrescriptionExportID = revision.RowID;
            return ToSyncObject(variablerateprescriptionexport, revision);
        }

        /// <summary>
        /// Returns an Obj_VariableRatePrescriptionExport_V1, or null when building it throws, since
        /// the catch discards the exception.
        /// </summary>
        public object ToSyncObject(VariableRatePrescriptionExport variablerateprescriptionexport, Revision revision)
        {
            object retObj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_VariableRatePrescriptionExport_V1 var = new CropRecordsPCL.Sync.Obj_VariableRatePrescriptionExport_V1();
                var.VariableRatePrescriptionExportID = variablerateprescriptionexport.VariableRatePrescriptionExportID;
                // Example: if either the stored row or the revision is deleted, only the ID is
                // copied and every other field keeps the new object's default.
                if (!variablerateprescriptionexport.Deleted && !revision.Deleted)
                {
                    var.FarmID = variablerateprescriptionexport.FarmID;
                    var.FieldID = variablerateprescriptionexport.FieldID;
                    var.CropPlantingID = variablerateprescriptionexport.CropPlantingID;
                    var.VariableRatePrescriptionID = variablerateprescriptionexport.VariableRatePrescriptionID;
                    var.FarmContactID = variablerateprescriptionexport.FarmContactID;
                    var.ExportTimeStampTicks = variablerateprescriptionexport.ExportTimeStampTicks; 
                    var.PrescriptionType = variablerateprescriptionexport.PrescriptionType;
                    var.Description = variablerateprescriptionexport.Description;
                    var.ExportedCSV = variablerateprescriptionexport.ExportedCSV;
                    var.Obsolete = variablerateprescriptionexport.Obsolete;
                    var.PrescriptionFileName = variablerateprescriptionexport.PrescriptionFileName;
                    var.DestinationFilePath = variablerateprescriptionexport.DestinationFilePath;
                }
                retObj = var;
            }
            catch
            {
            }
            return retObj;
        }

    }
    #endregion VariableRatePrescriptionExport_Sync

    #endregion Sync Object

}
