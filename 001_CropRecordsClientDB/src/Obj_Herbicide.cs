/*
 * Maps one row of the herbicides SQLite table onto the Herbicide object and writes it back. The
 * constructor taking an ID calls Load, which fills the properties or clears the object when no row
 * matches. SaveObject first checks whether the ID exists, then either updates or inserts the row.
 * Update, insert and delete each raise a change event through DBInfo.CREventSource when one is
 * set. Every database step opens its own connection inside a lock on typeof(DatabaseLocker).
 * Herbicide_FastUpdate holds the same fields with no loading, and writes them with INSERT OR
 * REPLACE through a shared command that can be reused across many rows.
 */
using System;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class Herbicide : BaseRow, IHerbicide
    {
        /// <summary>
        /// The row key is the herbicide ID, so it stays Guid.Empty until a row is loaded or the
        /// object is first saved.
        /// </summary>
        public override Guid RowID()
        {
            return HerbicideID;
        }

        /// <summary>
        /// Leaves every field at its default with an empty ID, so the first SaveObject call
        /// generates a new ID and inserts a new row.
        /// </summary>
        public Herbicide(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        public Herbicide(DBInfo dbinfo, Guid herbicideID)
        {
            init();
            // DBInfo must be assigned before Load, because Load reads its connection string.
            this.DBInfo = dbinfo;
            Load(herbicideID);
        }

        private void init()
        {
            TableName = "herbicides";
            ObjectName = "herbicide";
        }

        /// <summary>
        /// If the herbicide as loaded from the database has been freshly changed it can be reloaded without knowing the herbicideID
        /// Returns 'true' if the herbicide is loaded and 'false' otherwise (if it was not in the database or has otherwise failed to load.
        /// </summary>
        /// <returns></returns>
        public bool Reload()
        {
            // If HerbicideID is already empty, Load returns false and clears the object. A failed
            // reload also resets HerbicideID to Guid.Empty.
            return Load(HerbicideID);
        }


        /// <summary>
        /// Load a herbicide from the database.
        /// Returns 'true' if the herbicide is loaded and 'false' otherwise (if it was not in the database or has otherwise failed to load or if the herbicideID is empty).
        /// </summary>
        /// <returns></returns>
        private bool Load(Guid herbicideID)
        {
            // Only set to true when a row is found and mapped, and this decides whether the object
            // is cleared afterwards.
            bool Loaded = false;

            // An empty ID never reaches the database and goes straight to ClearObject.
            if (herbicideID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string SQLcommand = "SELECT * FROM herbicides WHERE herbicideid=@herbicideid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {

                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(SQLcommand, conn))
                        {

                            command.Parameters.AddWithValue("@herbicideid", herbicideID);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                using (DataTable dt = new DataTable())
                                {
                                    adapter.Fill(dt);
                                    if (dt != null)
                                    {
                                        // Only the first returned row is used. When no row
                                        // matches, Loaded stays false.
                                        if (dt.Rows.Count > 0)
                                        {
                                            DataRow dr = dt.Rows[0];
                                            HerbicideID = herbicideID;
                                            Name = dr["herbicide"].ToString();
                                            HoursRainFast = dr["hoursrainfast"].ToString();
                                            Surfactant = dr["surfactant"].ToString();
                                            // SQLite returns integer columns as Int64, so the
                                            // value must be unboxed as long. Any nonzero value
                                            // counts as true, so 0 gives false and both 1 and 2
                                            // give true.
                                            long l_Additive = (long)dr["additive"];
                                            Additive = (l_Additive == 0) ? false : true;
                                            HerbicideGroup = dr["herbicidegroup"].ToString();
                                            Manufacturer = dr["manufacturer"].ToString();
                                            TankMixes = dr["tankmixes"].ToString();
                                            RecroppingRestrictions = dr["recroppingrestrictions"].ToString();
                                            WaterVolumes = dr["watervolumes"].ToString();
                                            ProductType = dr["producttype"].ToString();
                                            long l_DoNotFreeze = (long)dr["donotfreeze"];
                                            DoNotFreeze = (l_DoNotFreeze == 0) ? false : true;
                                            long l_Obsolete = (long)dr["obsolete"];
                                            Obsolete = (l_Obsolete == 0) ? false : true;
                                            // Unlike the rate query in Herbicide_Manager, this
                                            // query does not filter on deleted, so soft-deleted
                                            // rows still load with Deleted set to true.
                                            long l_Delete = (long)dr["deleted"];
                                            Deleted = (l_Delete == 0) ? false : true;
                                            Country = dr["country"].ToString();
                                            Loaded = true;
                                            ExistsInDatabase = true;
                                        }
                                    }
                                }
                            }
                        }
                        conn.Close();

                    }
                }
            }

            // On any miss, every field is reset, including HerbicideID and ExistsInDatabase, so a
            // caller can test ExistsInDatabase or the return value.
            if (Loaded == false)
            {
                ClearObject();
            }

            return Loaded;
        }

        // erase all fields
        private void ClearObject()
        {
            // Puts back the same values as the property initializers, and also marks the object as
            // not present in the database.
            HerbicideID = Guid.Empty;
            Name = "";
            HoursRainFast = "";
            Surfactant = "";
            Additive = false;
            HerbicideGroup = "";
            Manufacturer = "";
            TankMixes = "";
            RecroppingRestrictions = "";
            WaterVolumes = "";
            ProductType = "";
            DoNotFreeze = false;
            Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
            Country = "";

        }

        /// <summary>
        /// Guid.Empty means the object has no row yet. SaveObject replaces it with a new GUID.
        /// </summary>
        public Guid HerbicideID { get; set; } = Guid.Empty;

        /// <summary>
        /// These flags are stored as 0/1 integer columns in the table.
        /// </summary>
        public bool Additive { get; set; }
        public bool Obsolete { get; set; }
        public bool DoNotFreeze { get; set; }

        /// <summary>
        /// The string properties start as an empty string rather than null, and ClearObject resets
        /// them to the same value.
        /// </summary>
        public string Name { get; set; } = "";
        public string HoursRainFast { get; set; } = "";

        public string Surfactant { get; set; } = "";

        public string HerbicideGroup { get; set; } = "";

        public string Manufacturer { get; set; } = "";

        public string TankMixes { get; set; } = "";

        public string RecroppingRestrictions { get; set; } = "";

        public string WaterVolumes { get; set; } = "";

        public string ProductType { get; set; } = "";

        public string Country { get; set; } = "";
        public void Save()
        {
            // Passing true makes the update or insert call NewRevision first, which records a
            // revision for this local change.
            SaveObject(true);
        }


        /// <summary>
        /// The sync factories use this overload after building their own database revision. It
        /// passes false, so no further revision is added.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        ///  Saves the object in the database. Stores the herbicideId as a field object. If herbicideID is empty it generates an ID and stores it in the herbicide object.
        ///  If the object does not exist in the database it creates a database entry for the herbicide, otherwise it updates the database entry.
        /// </summary>
        /// <returns></returns>
        public void SaveObject(bool AddRevision)
        {
            // The ID is assigned before the existence check, so the check and the later insert use
            // the same key.
            if (HerbicideID == Guid.Empty)
            {
                HerbicideID = Guid.NewGuid();
            }

            bool RowExists = false;
            lock (typeof(DatabaseLocker))          // only allow one database update at a time, needed because of the asynchronous nate of the web methods.
            {
                // Only the key column is selected, because the query serves only to test whether
                // the row exists.
                string SQLcommand = "Select herbicideid From herbicides WHERE herbicideid = @herbicideid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(SQLcommand, conn))
                    {

                        conn.Open();

                        command.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, this.TimingLogger))
                        {
                            using (DataTable dt = new DataTable())
                            {
                                adapter.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        RowExists = true;
                                    }
                                }
                            }
                        }
                        conn.Close();

                    }
                }
            }

            // The existence check is finished and its lock released before the update or insert
            // takes the lock again.
            if (RowExists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// When requested, the revision is created before the row is written, outside the lock.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))          // only allow one database update at a time, needed because of the asynchronous nate of the web methods.
            {
                //If the herbicide exists, update
                string SQLcommand = "UPDATE herbicides SET herbicide=@herbicide,hoursrainfast=@hoursrainfast,surfactant=@surfactant,additive=@additive,herbicidegroup=@herbicidegroup,manufacturer=@manufacturer,tankmixes=@tankmixes,recroppingrestrictions=@recroppingrestrictions,watervolumes=@watervolumes,producttype=@producttype,country=@country,donotfreeze=@donotfreeze,obsolete=@obsolete,deleted=@deleted  WHERE herbicideid=@herbicideid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(SQLcommand, conn))
                    {

                        command.Parameters.AddWithValue("@herbicide", Name);
                        command.Parameters.AddWithValue("@hoursrainfast", HoursRainFast);
                        command.Parameters.AddWithValue("@surfactant", Surfactant);
                        command.Parameters.AddWithValue("@additive", Additive);
                        command.Parameters.AddWithValue("@herbicidegroup", HerbicideGroup);
                        command.Parameters.AddWithValue("@manufacturer", Manufacturer);
                        command.Parameters.AddWithValue("@tankmixes", TankMixes);
                        command.Parameters.AddWithValue("@recroppingrestrictions", RecroppingRestrictions);
                        command.Parameters.AddWithValue("@watervolumes", WaterVolumes);
                        command.Parameters.AddWithValue("@producttype", ProductType);
                        command.Parameters.AddWithValue("@country", Country);
                        // DoNotFreeze, Obsolete and Deleted are converted to 0/1 longs to match
                        // how Load reads them back.
                        long l_DoNotFreeze = (DoNotFreeze == false ? 0 : 1);
                        command.Parameters.AddWithValue("@donotfreeze", l_DoNotFreeze);
                        command.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        long l_Obsolete = (Obsolete == false ? 0 : 1);
                        command.Parameters.AddWithValue("@obsolete", l_Obsolete);
                        long l_Deleted = (Deleted == false ? 0 : 1);
                        command.Parameters.AddWithValue("@deleted", l_Deleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                // The change event is raised only after the write, while the lock is still held.
                ExistsInDatabase = true;

                // Raise an update event
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Herbicide_Changed(this.HerbicideID, CREventTypeVerb.Update);
                }

            }
        }
        /// <summary>
        /// Follows the same steps as UpdateSaved, but with an INSERT and a Create event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))          // only allow one database update at a time, needed because of the asynchronous nate of the web methods.
            { // if a herbicide with this ID does not exist, create a new herbicide.
                string SQLcommand = "INSERT INTO herbicides (herbicideid,obsolete,herbicide,hoursrainfast,surfactant,additive,herbicidegroup,manufacturer,tankmixes,recroppingrestrictions,watervolumes,producttype,country,donotfreeze,deleted) VALUES (@herbicideid,@obsolete,@herbicide,@hoursrainfast,@surfactant,@additive,@herbicidegroup,@manufacturer,@tankmixes,@recroppingrestrictions,@watervolumes,@producttype,@country,@donotfreeze,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {

                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(SQLcommand, conn))
                    {

                        command.Parameters.AddWithValue("@herbicide", Name);
                        command.Parameters.AddWithValue("@hoursrainfast", HoursRainFast);
                        command.Parameters.AddWithValue("@surfactant", Surfactant);
                        // Here Additive is also converted to a 0/1 long before it is bound.
                        long l_Additive = (Additive == false ? 0 : 1);
                        command.Parameters.AddWithValue("@additive", l_Additive);
                        command.Parameters.AddWithValue("@herbicidegroup", HerbicideGroup);
                        command.Parameters.AddWithValue("@manufacturer", Manufacturer);
                        command.Parameters.AddWithValue("@tankmixes", TankMixes);
                        command.Parameters.AddWithValue("@recroppingrestrictions", RecroppingRestrictions);
                        command.Parameters.AddWithValue("@watervolumes", WaterVolumes);
                        command.Parameters.AddWithValue("@producttype", ProductType);
                        command.Parameters.AddWithValue("@country", Country);
                        long l_DoNotFreeze = (DoNotFreeze == false ? 0 : 1);
                        command.Parameters.AddWithValue("@donotfreeze", l_DoNotFreeze);
                        command.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        long l_Obsolete = (Obsolete == false ? 0 : 1);
                        command.Parameters.AddWithValue("@obsolete", l_Obsolete);
                        long l_Deleted = (Deleted == false ? 0 : 1);
                        command.Parameters.AddWithValue("@deleted", l_Deleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;

                // raise a create event
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Herbicide_Changed(this.HerbicideID, CREventTypeVerb.Create);
                }

            }
        }


        public void Delete()
        {
            // Records a deleted revision and then runs the delete steps.
            Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            // ClearObject resets HerbicideID, so the ID is captured first and the Destroy event
            // still carries it.
            Guid savedID = HerbicideID;
            lock (typeof(DatabaseLocker))          // only allow one database update at a time, needed because of the asynchronous nate of the web methods.
            {
                // mark the herbicide obsolete
                string SQLcommand = "Update herbicides set obsolete = 1 WHERE herbicideid=@herbicideid";
                // The row itself stays in the table, and this update sets only its obsolete column
                // to 1.
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(SQLcommand, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@herbicideid", HerbicideID);
                        command.ExecuteNonQuery();
                        // The in-memory fields are cleared once the update has run.
                        ClearObject();
                    }
                    conn.Close();
                }
            }

            // Set after ClearObject, so the object ends up with empty fields and Deleted set to
            // true.
            Deleted = true;
            // Raise a destroy event
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.Herbicide_Changed(savedID, CREventTypeVerb.Destroy);
            }

        }
    }

    /// <summary>
    /// A plain field container for bulk writes. The sync factories fill it from received data and
    /// queue it, and FastInsert2 later writes it without loading or checking the row first.
    /// </summary>
    public class Herbicide_FastUpdate
        : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get { return HerbicideID; }
        }


        /// <summary>
        /// CompareTo reads this table name to order queued rows.
        /// </summary>
        string _TableName = "herbicides";
        public string TableName
        {
            get
            {
                return _TableName;
            }

            set
            {
                _TableName = value;
            }
        }


        public Guid HerbicideID = Guid.Empty;

        public string Name = "";

        public string HoursRainFast = "";

        public string Surfactant = "";
        public bool Additive;

        public string HerbicideGroup = "";

        public string Manufacturer = "";

        public string TankMixes = "";

        public string RecroppingRestrictions = "";

        public string WaterVolumes = "";

        public string ProductType = "";

        public string Country = "";

        public bool DoNotFreeze;
        public bool Obsolete;
        public bool Deleted;

        /// <summary>
        /// The caller owns the wrapper's open connection and its Cmd1. With ReuseCommand false, a
        /// new Cmd1 is built with the SQL and 15 parameters. With ReuseCommand true, Cmd1 must
        /// already have been prepared by an earlier call of this same method, because only the
        /// parameter values are set. A wrapper that is not a CommandWrapperSQLite makes the cast
        /// throw.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cwsqlite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand command = cwsqlite.Cmd1;

            if (ReuseCommand == false)
            {
                if (cwsqlite.Cmd1 == null)
                {
                    cwsqlite.Cmd1 = cwsqlite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one is created on the same
                    // connection, so only one Cmd1 stays alive.
                    cwsqlite.Cmd1.Dispose();
                    cwsqlite.Cmd1 = cwsqlite.Connection.CreateCommand();
                }
                command = cwsqlite.Cmd1;


                command.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite replace any existing row that conflicts on a
                // unique key, so new and existing herbicides use the same statement.
                string saveSQL = "INSERT OR REPLACE INTO herbicides (herbicideid,obsolete,herbicide,hoursrainfast,surfactant,additive,herbicidegroup,manufacturer,tankmixes,recroppingrestrictions,watervolumes,producttype,country,donotfreeze,deleted) VALUES (@herbicideid,@obsolete,@herbicide,@hoursrainfast,@surfactant,@additive,@herbicidegroup,@manufacturer,@tankmixes,@recroppingrestrictions,@watervolumes,@producttype,@country,@donotfreeze,@deleted);";

                command.CommandText = saveSQL;

                SQLiteParameter pherbicideid = command.CreateParameter();
                SQLiteParameter pobsolete = command.CreateParameter();
                SQLiteParameter pherbicide = command.CreateParameter();
                SQLiteParameter phoursrainfast = command.CreateParameter();
                SQLiteParameter psurfactant = command.CreateParameter();
                SQLiteParameter padditive = command.CreateParameter();
                SQLiteParameter pherbicidegroup = command.CreateParameter();
                SQLiteParameter pmanufacturer = command.CreateParameter();
                SQLiteParameter ptankmixes = command.CreateParameter();
                SQLiteParameter precroppingrestrictions = command.CreateParameter();
                SQLiteParameter pwatervolumes = command.CreateParameter();
                SQLiteParameter pproducttype = command.CreateParameter();
                SQLiteParameter pcountry = command.CreateParameter();
                SQLiteParameter pdonotfreeze = command.CreateParameter();
                SQLiteParameter pdeleted = command.CreateParameter();

                pherbicideid.ParameterName = "@herbicideid";
                pobsolete.ParameterName = "@obsolete";
                pherbicide.ParameterName = "@herbicide";
                phoursrainfast.ParameterName = "@hoursrainfast";
                psurfactant.ParameterName = "@surfactant";
                padditive.ParameterName = "@additive";
                pherbicidegroup.ParameterName = "@herbicidegroup";
                pmanufacturer.ParameterName = "@manufacturer";
                ptankmixes.ParameterName = "@tankmixes";
                precroppingrestrictions.ParameterName = "@recroppingrestrictions";
                pwatervolumes.ParameterName = "@watervolumes";
                pproducttype.ParameterName = "@producttype";
                pcountry.ParameterName = "@country";
                pdonotfreeze.ParameterName = "@donotfreeze";
                pdeleted.ParameterName = "@deleted";

                // The order of these Add calls fixes the parameter indexes used below. For
                // example, index 0 is @herbicideid and index 14 is @deleted.
                command.Parameters.Add(pherbicideid);
                command.Parameters.Add(pobsolete);
                command.Parameters.Add(pherbicide);
                command.Parameters.Add(phoursrainfast);
                command.Parameters.Add(psurfactant);
                command.Parameters.Add(padditive);
                command.Parameters.Add(pherbicidegroup);
                command.Parameters.Add(pmanufacturer);
                command.Parameters.Add(ptankmixes);
                command.Parameters.Add(precroppingrestrictions);
                command.Parameters.Add(pwatervolumes);
                command.Parameters.Add(pproducttype);
                command.Parameters.Add(pcountry);
                command.Parameters.Add(pdonotfreeze);
                command.Parameters.Add(pdeleted);
            }
            // Values are set by position, so they must follow the Add order above. Reordering
            // either list would bind values to the wrong columns.
            command.Parameters[0].Value = HerbicideID;
            long l_Obsolete = (Obsolete == false ? 0 : 1);
            command.Parameters[1].Value = l_Obsolete;
            command.Parameters[2].Value = Name;
            command.Parameters[3].Value = HoursRainFast;
            command.Parameters[4].Value = Surfactant;
            command.Parameters[5].Value = Additive;
            command.Parameters[6].Value = HerbicideGroup;
            command.Parameters[7].Value = Manufacturer;
            command.Parameters[8].Value = TankMixes;
            command.Parameters[9].Value = RecroppingRestrictions;
            command.Parameters[10].Value = WaterVolumes;
            command.Parameters[11].Value = ProductType;
            command.Parameters[12].Value = Country;
            long l_DoNotFreeze = (DoNotFreeze == false ? 0 : 1);
            command.Parameters[13].Value = l_DoNotFreeze;
            long l_Deleted = (Deleted == false ? 0 : 1);
            command.Parameters[14].Value = l_Deleted;

            // The statement runs on the wrapper's connection as it is, with no lock or connection
            // handling inside this method.
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names with a logical string comparison. Sorting a list of queued rows
        /// therefore places all rows of the same table next to each other, and two herbicide rows
        /// compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Carries the ID of the herbicide that an event refers to.
    /// </summary>
    public class Herbicide_EventArgs : CR_EventArgs
    {
        public Guid HerbicideID = Guid.Empty;

    }
}
