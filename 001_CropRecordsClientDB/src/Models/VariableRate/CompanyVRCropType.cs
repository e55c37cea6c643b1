/*
 * Reads and writes rows of the companyvrcroptypes SQLite table. Each row holds a company, a crop
 * type label, ten zone rates, a unit, a default rate and a deleted flag. Loading by ID fills the
 * properties or resets them all. SaveObject gives the object a key if it has none, checks whether
 * that key already exists, then runs either an UPDATE or an INSERT. Delete marks the row deleted
 * instead of removing it. Each database step opens its own connection inside a lock on
 * typeof(DatabaseLocker). After each write, DBInfo.CREventSource, when set, is told of the change
 * as Create, Update or Destroy. The companion FastUpdate class carries the same values in plain
 * fields and writes them with INSERT OR REPLACE through a command that can be reused across calls.
 */
using CropRecordsClientDB.Models;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB.Models.VariableRate
{
    /// <summary>
    /// The row object behind the table; TableName and ObjectName are set in init.
    /// </summary>
    public class CompanyVRCropType : BaseRow, ICompanyVRCropType
    {
        /// <summary>
        /// Gives BaseRow this row's key, the same value used in every WHERE clause here.
        /// </summary>
        public override Guid RowID()
        {
            return CompanyVRCropTypeID;
        }
        #region "Variables"
        /// <summary>
        /// Guid.Empty means no key has been assigned yet; SaveObject swaps it for a new Guid before
        /// writing.
        /// </summary>
        public Guid CompanyVRCropTypeID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;

        public string VRCropType { get; set; } = "";
        /// <summary>
        /// Zone1Rate to Zone10Rate map one to one onto the zone1rate to zone10rate columns and are
        /// 0 until loaded or set.
        /// </summary>
        public double Zone1Rate { get; set; }
        public double Zone2Rate { get; set; }
        public double Zone3Rate { get; set; }
        public double Zone4Rate { get; set; }
        public double Zone5Rate { get; set; }
        public double Zone6Rate { get; set; }
        public double Zone7Rate { get; set; }
        public double Zone8Rate { get; set; }
        public double Zone9Rate { get; set; }
        public double Zone10Rate { get; set; }
        /// <summary>
        /// Stored as text next to the rates; no code here converts the rates between units.
        /// </summary>
        public string ZoneRateUnit { get; set; } = "";
        public double DefaultRate { get; set; }

        #endregion

        #region "Constructor, Load, and Save"

        /// <summary>
        /// Gives an object that is not loaded. Its ID stays Guid.Empty until the first save.
        /// </summary>
        public CompanyVRCropType(DBInfo dbinfo)
        {
            this.init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// If the ID is Guid.Empty or no row matches, Load clears the object, so its ID is back to
        /// Guid.Empty. A later Save then inserts a row under a brand-new Guid rather than under
        /// companyvrcroptypeID.
        /// </summary>
        public CompanyVRCropType(DBInfo dbinfo, Guid companyvrcroptypeID)
        {

            this.init();
            this.DBInfo = dbinfo;
            this.Load(companyvrcroptypeID);
        }

        /// <summary>
        /// Both constructors call this before anything else, so TableName and ObjectName are set
        /// before DBInfo is assigned or Load runs.
        /// </summary>
        private void init()
        {
            this.TableName = "companyvrcroptypes";
            this.ObjectName = "companyvrcroptype";
        }

        /// <summary>
        /// Returns true only when a row was found and copied in; any other outcome resets the
        /// object through ClearObject.
        /// </summary>
        private bool Load(Guid companyvrcroptypeID)
        {
            bool success = false;
            if (companyvrcroptypeID != Guid.Empty)
            {
                // Locking on the shared type object makes this block wait for every other block
                // that locks typeof(DatabaseLocker), including the save and delete paths below.
                lock (typeof(DatabaseLocker))
                {
                    var sql = "SELECT * FROM companyvrcroptypes WHERE companyvrcroptypeid=@companyvrcroptypeid";

                    using var connection = new SQLiteConnection(this.DBInfo.ConnectionString);
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@companyvrcroptypeid", companyvrcroptypeID);

                        using var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger);
                        DataTable dt = new DataTable();
                        adapter.Fill(dt);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // Only the first returned row is read.
                            var row = dt.Rows[0];


                            // The ID is taken from the argument, not read back from the row.
                            this.CompanyVRCropTypeID = companyvrcroptypeID;
                            this.CompanyID = (Guid)row["companyid"];
                            this.VRCropType = row["vrcroptype"].ToString();
                            this.ZoneRateUnit = row["zonerateunit"].ToString();
                            // These unboxing casts need each zone value stored as a REAL; a NULL
                            // or an integer-typed value in the column makes the cast throw
                            // InvalidCastException.
                            this.Zone1Rate = (double)row["zone1rate"];
                            this.Zone2Rate = (double)row["zone2rate"];
                            this.Zone3Rate = (double)row["zone3rate"];
                            this.Zone4Rate = (double)row["zone4rate"];
                            this.Zone5Rate = (double)row["zone5rate"];
                            this.Zone6Rate = (double)row["zone6rate"];
                            this.Zone7Rate = (double)row["zone7rate"];
                            this.Zone8Rate = (double)row["zone8rate"];
                            this.Zone9Rate = (double)row["zone9rate"];
                            this.Zone10Rate = (double)row["zone10rate"];
                            // SQLite hands back INTEGER columns as Int64, so the value is cast to
                            // long; any nonzero value reads as deleted, e.g. 2 becomes true.
                            long deletelong = (long)row["deleted"];
                            this.Deleted = deletelong == 0 ? false : true;
                            this.DefaultRate = (double)row["defaultrate"];
                            this.ExistsInDatabase = true;

                            success = true;
                        }
                    }

                    connection.Close();
                }
            }

            // This also covers an empty ID, for which no query runs at all.
            if (!success)
            {
                ClearObject();
            }

            return success;
        }

        /// <summary>
        /// Resets every property to what a new object holds, including ExistsInDatabase false and
        /// Deleted false.
        /// </summary>
        private void ClearObject()
        {
            this.CompanyVRCropTypeID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            this.VRCropType = "";
            this.Zone1Rate = 0;
            this.Zone2Rate = 0;
            this.Zone3Rate = 0;
            this.Zone4Rate = 0;
            this.Zone5Rate = 0;
            this.Zone6Rate = 0;
            this.Zone7Rate = 0;
            this.Zone8Rate = 0;
            this.Zone9Rate = 0;
            this.Zone10Rate = 0;
            this.ZoneRateUnit = "";
            this.DefaultRate = 0;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }

        /// <summary>
        /// The public save that records a revision, by passing true to SaveObject.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Passes AddRevision false, so the write happens without a NewRevision call; rev is passed
        /// on to nothing.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        /// Works out whether to update or insert by looking up the current key, then hands
        /// AddRevision on to the chosen path.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            // A key has to exist before the lookup, so an unsaved object gets a new Guid here and
            // always goes on to InsertNew.
            if (this.CompanyVRCropTypeID == Guid.Empty)
            {
                this.CompanyVRCropTypeID = Guid.NewGuid();
            }

            bool found = false;
            lock (typeof(DatabaseLocker))
            {
                // Only the key column is selected, because the row's other values don't matter for
                // this check.
                var sql = "Select companyvrcroptypeid From companyvrcroptypes WHERE companyvrcroptypeid = @companyvrcroptypeid";

                using var connection = new SQLiteConnection(this.DBInfo.ConnectionString);
                using (var cmd = new SQLiteCommand(sql, connection))
                {
                    connection.Open();
                    cmd.Parameters.AddWithValue("@companyvrcroptypeid", this.CompanyVRCropTypeID);

                    using var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger);
                    var table = new DataTable();
                    adapter.Fill(table);

                    if (table != null && table.Rows.Count > 0)
                    {
                        found = true;
                    }
                }

                connection.Close();
            }

            // An existing key means the row is overwritten with UPDATE; a missing key means
            // INSERT.
            if (found)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// The revision is recorded before the row is written, and only when AddRevision is true.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                // Writes every column except the key, which is used only in the WHERE clause.
                var sql = "UPDATE companyvrcroptypes SET companyid=@companyid,vrcroptype=@vrcroptype,zone1rate=@zone1rate,zone2rate=@zone2rate,zone3rate=@zone3rate,zone4rate=@zone4rate,zone5rate=@zone5rate,zone6rate=@zone6rate,zone7rate=@zone7rate,zone8rate=@zone8rate,zone9rate=@zone9rate,zone10rate=@zone10rate,zonerateunit=@zonerateunit,defaultrate=@defaultrate,deleted=@deleted WHERE companyvrcroptypeid=@companyvrcroptypeid;";

                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@vrcroptype", VRCropType);
                        cmd.Parameters.AddWithValue("@zone1rate", Zone1Rate);
                        cmd.Parameters.AddWithValue("@zone2rate", Zone2Rate);
                        cmd.Parameters.AddWithValue("@zone3rate", Zone3Rate);
                        cmd.Parameters.AddWithValue("@zone4rate", Zone4Rate);
                        cmd.Parameters.AddWithValue("@zone5rate", Zone5Rate);
                        cmd.Parameters.AddWithValue("@zone6rate", Zone6Rate);
                        cmd.Parameters.AddWithValue("@zone7rate", Zone7Rate);
                        cmd.Parameters.AddWithValue("@zone8rate", Zone8Rate);
                        cmd.Parameters.AddWithValue("@zone9rate", Zone9Rate);
                        cmd.Parameters.AddWithValue("@zone10rate", Zone10Rate);
                        cmd.Parameters.AddWithValue("@zonerateunit", ZoneRateUnit);
                        cmd.Parameters.AddWithValue("@defaultrate", DefaultRate);

                        cmd.Parameters.AddWithValue("@companyvrcroptypeid", this.CompanyVRCropTypeID);
                        // The flag is stored as 1 or 0 in the same INTEGER form that Load reads
                        // back.
                        cmd.Parameters.AddWithValue("@deleted", this.Deleted == true ? 1L : 0L);

                        cmd.ExecuteNonQuery();
                    }

                    connection.Close();
                }

                // This is set only after the UPDATE ran without throwing.
                this.ExistsInDatabase = true;

                // Listeners are told only when an event source is attached; the verb here is
                // Update.
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.CompanyVRCropTypeChanged(CompanyVRCropTypeID, CompanyID, CREventTypeVerb.Update);
                }
            }

        }

        /// <summary>
        /// Binds the same parameters as UpdateSaved, but sends Create to listeners.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                // The key is supplied here, so a duplicate key fails under the table's primary key
                // instead of adding a second row.
                var sql = "INSERT INTO companyvrcroptypes (companyvrcroptypeid,companyid,vrcroptype,zone1rate,zone2rate,zone3rate,zone4rate,zone5rate,zone6rate,zone7rate,zone8rate,zone9rate,zone10rate,zonerateunit,defaultrate,deleted) VALUES (@companyvrcroptypeid,@companyid,@vrcroptype,@zone1rate,@zone2rate,@zone3rate,@zone4rate,@zone5rate,@zone6rate,@zone7rate,@zone8rate,@zone9rate,@zone10rate,@zonerateunit,@defaultrate,@deleted);";

                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        cmd.Parameters.AddWithValue("@vrcroptype", VRCropType);
                        cmd.Parameters.AddWithValue("@zone1rate", Zone1Rate);
                        cmd.Parameters.AddWithValue("@zone2rate", Zone2Rate);
                        cmd.Parameters.AddWithValue("@zone3rate", Zone3Rate);
                        cmd.Parameters.AddWithValue("@zone4rate", Zone4Rate);
                        cmd.Parameters.AddWithValue("@zone5rate", Zone5Rate);
                        cmd.Parameters.AddWithValue("@zone6rate", Zone6Rate);
                        cmd.Parameters.AddWithValue("@zone7rate", Zone7Rate);
                        cmd.Parameters.AddWithValue("@zone8rate", Zone8Rate);
                        cmd.Parameters.AddWithValue("@zone9rate", Zone9Rate);
                        cmd.Parameters.AddWithValue("@zone10rate", Zone10Rate);
                        cmd.Parameters.AddWithValue("@zonerateunit", ZoneRateUnit);
                        cmd.Parameters.AddWithValue("@defaultrate", DefaultRate);

                        cmd.Parameters.AddWithValue("@companyvrcroptypeid", this.CompanyVRCropTypeID);
                        cmd.Parameters.AddWithValue("@deleted", this.Deleted == true ? 1L : 0L);

                        cmd.ExecuteNonQuery();
                    }

                    connection.Close();
                }

                this.ExistsInDatabase = true;

                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.CompanyVRCropTypeChanged(CompanyVRCropTypeID, CompanyID, CREventTypeVerb.Create);
                }
            }

        }

        /// <summary>
        /// The public delete that records a deleted revision first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Marks the row deleted and clears the object. The row itself stays in the table with
        /// deleted = 1.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }

            // The IDs are copied here because ClearObject below blanks them, and the Destroy event
            // still needs them.
            Guid oldCompanyVRCropTypeID = this.CompanyVRCropTypeID;
            Guid oldCompanyID = this.CompanyID;

            lock (typeof(DatabaseLocker))
            {
                // Only the deleted flag changes; the other columns keep their values.
                const string sql = "Update companyvrcroptypes set deleted = 1 WHERE companyvrcroptypeid=@companyvrcroptypeid";

                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sql, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@companyvrcroptypeid", this.CompanyVRCropTypeID);

                        cmd.ExecuteNonQuery();

                        // Clears the object after the update, so it ends with empty IDs and zero
                        // rates.
                        ClearObject();
                    }

                    connection.Close();
                }

                // Runs after ClearObject, which set Deleted to false; the object ends with
                // ExistsInDatabase false and Deleted true.
                this.Deleted = true;

                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.CompanyVRCropTypeChanged(oldCompanyVRCropTypeID, oldCompanyID, CREventTypeVerb.Destroy);
                }
            }


        }


        #endregion
    }

    /// <summary>
    /// Carries one companyvrcroptypes row in public fields for bulk writes through a shared command
    /// wrapper; it holds no connection of its own.
    /// </summary>
    public class CompanyVRCropTypes_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        #region "iBaseRow_FastUpdate implementation"
        public string TableName { get; set; } = "companyvrcroptypes";
        /// <summary>
        /// The key comes straight from the CompanyVRCropTypeID field.
        /// </summary>
        public System.Guid UniqueRowID { get { return this.CompanyVRCropTypeID; } }
        /// <summary>
        /// Expects a CommandWrapperSQLite with an open Connection. When ReuseCommand is false, it
        /// builds a fresh Cmd1 with its SQL and parameters. When true, it reuses Cmd1 as it is, so
        /// an earlier call with false on the same wrapper must have built it; otherwise cmd is
        /// null.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cmdwrap = (CommandWrapperSQLite)commandWrapper;
            var cmd = cmdwrap.Cmd1;
            long templong;


            if (ReuseCommand == false)
            {
                if (cmdwrap.Cmd1 == null)
                {
                    cmdwrap.Cmd1 = cmdwrap.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before it is replaced, so only one command
                    // per wrapper stays alive.
                    cmdwrap.Cmd1.Dispose();
                    cmdwrap.Cmd1 = cmdwrap.Connection.CreateCommand();
                }
                cmd = cmdwrap.Cmd1;


                cmd.Parameters.Clear();
                // INSERT OR REPLACE replaces any row that has the same key, so this one statement
                // serves for both new and existing rows.
                var sql = "INSERT OR REPLACE INTO companyvrcroptypes (companyvrcroptypeid,companyid,vrcroptype,zone1rate,zone2rate,zone3rate,zone4rate,zone5rate,zone6rate,zone7rate,zone8rate,zone9rate,zone10rate,zonerateunit,defaultrate,deleted) VALUES (@companyvrcroptypeid,@companyid,@vrcroptype,@zone1rate,@zone2rate,@zone3rate,@zone4rate,@zone5rate,@zone6rate,@zone7rate,@zone8rate,@zone9rate,@zone10rate,@zonerateunit,@defaultrate,@deleted);";
                cmd.CommandText = sql;

                var parametercompanyvrcroptypeid = cmd.CreateParameter();
                var parametercompanyid = cmd.CreateParameter();
                var parametervrcroptype = cmd.CreateParameter();
                var parameterzone1rate = cmd.CreateParameter();
                var parameterzone2rate = cmd.CreateParameter();
                var parameterzone3rate = cmd.CreateParameter();
                var parameterzone4rate = cmd.CreateParameter();
                var parameterzone5rate = cmd.CreateParameter();
                var parameterzone6rate = cmd.CreateParameter();
                var parameterzone7rate = cmd.CreateParameter();
                var parameterzone8rate = cmd.CreateParameter();
                var parameterzone9rate = cmd.CreateParameter();
                var parameterzone10rate = cmd.CreateParameter();
                var parameterzonerateunit = cmd.CreateParameter();
                var parameterdefaultrate = cmd.CreateParameter();
                var parameterdeleted = cmd.CreateParameter();

                parametercompanyvrcroptypeid.ParameterName = "@companyvrcroptypeid";
                parametercompanyid.ParameterName = "@companyid";
                parametervrcroptype.ParameterName = "@vrcroptype";
                parameterzone1rate.ParameterName = "@zone1rate";
                parameterzone2rate.ParameterName = "@zone2rate";
                parameterzone3rate.ParameterName = "@zone3rate";
                parameterzone4rate.ParameterName = "@zone4rate";
                parameterzone5rate.ParameterName = "@zone5rate";
                parameterzone6rate.ParameterName = "@zone6rate";
                parameterzone7rate.ParameterName = "@zone7rate";
                parameterzone8rate.ParameterName = "@zone8rate";
                parameterzone9rate.ParameterName = "@zone9rate";
                parameterzone10rate.ParameterName = "@zone10rate";
                parameterzonerateunit.ParameterName = "@zonerateunit";
                parameterdefaultrate.ParameterName = "@defaultrate";
                parameterdeleted.ParameterName = "@deleted";

                // The order of these adds decides the parameter indexes that the value assignments
                // below depend on. Index 0 is the key and index 15 is deleted, so the two lists
                // must change together.
                cmd.Parameters.Add(parametercompanyvrcroptypeid);
                cmd.Parameters.Add(parametercompanyid);
                cmd.Parameters.Add(parametervrcroptype);
                cmd.Parameters.Add(parameterzone1rate);
                cmd.Parameters.Add(parameterzone2rate);
                cmd.Parameters.Add(parameterzone3rate);
                cmd.Parameters.Add(parameterzone4rate);
                cmd.Parameters.Add(parameterzone5rate);
                cmd.Parameters.Add(parameterzone6rate);
                cmd.Parameters.Add(parameterzone7rate);
                cmd.Parameters.Add(parameterzone8rate);
                cmd.Parameters.Add(parameterzone9rate);
                cmd.Parameters.Add(parameterzone10rate);
                cmd.Parameters.Add(parameterzonerateunit);
                cmd.Parameters.Add(parameterdefaultrate);
                cmd.Parameters.Add(parameterdeleted);
            }
            // Values are set by position on every call, which is what lets a reused command skip
            // all the setup above.
            cmd.Parameters[0].Value = this.CompanyVRCropTypeID;
            cmd.Parameters[1].Value = this.CompanyID;
            cmd.Parameters[2].Value = this.VRCropType;
            cmd.Parameters[3].Value = this.Zone1Rate;
            cmd.Parameters[4].Value = this.Zone2Rate;
            cmd.Parameters[5].Value = this.Zone3Rate;
            cmd.Parameters[6].Value = this.Zone4Rate;
            cmd.Parameters[7].Value = this.Zone5Rate;
            cmd.Parameters[8].Value = this.Zone6Rate;
            cmd.Parameters[9].Value = this.Zone7Rate;
            cmd.Parameters[10].Value = this.Zone8Rate;
            cmd.Parameters[11].Value = this.Zone9Rate;
            cmd.Parameters[12].Value = this.Zone10Rate;
            cmd.Parameters[13].Value = this.ZoneRateUnit;
            cmd.Parameters[14].Value = this.DefaultRate;
            // Deleted is written as 1 or 0 to match the table's INTEGER flag.
            templong = this.Deleted == true ? 1 : 0;
            cmd.Parameters[15].Value = templong;
            cmd.ExecuteNonQuery();


        }
        /// <summary>
        /// Compares table names only, so every pair of rows from this class compares equal. Sorting
        /// a mixed list groups rows by table and leaves the order within a table undefined.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);

        }
        #endregion

        /// <summary>
        /// Public fields are filled directly by the caller; an empty key is written as is, because
        /// this class never creates one.
        /// </summary>
        public Guid CompanyVRCropTypeID = Guid.Empty;
        public string VRCropType = "";
        public Guid CompanyID = Guid.Empty;

        public double Zone1Rate;
        public double Zone2Rate;
        public double Zone3Rate;
        public double Zone4Rate;
        public double Zone5Rate;
        public double Zone6Rate;
        public double Zone7Rate;
        public double Zone8Rate;
        public double Zone9Rate;
        public double Zone10Rate;
        public string ZoneRateUnit = "";
        public double DefaultRate;
        public bool Deleted;

    }
}
