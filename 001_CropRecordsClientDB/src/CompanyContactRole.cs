/*
 * Persists one company–contact role row in the SQLite table companycontactroles: a link between a
 * company and a contact, plus a set of role flags and deleted/active markers. CompanyContactRole
 * is the normal object: Load reads a row by ID, Save and Delete write it back, and every read or
 * write opens its own connection while holding the DatabaseLocker type lock. Save first asks the
 * table whether the ID exists, then runs either an UPDATE or an INSERT. Booleans are stored as 0/1
 * integers and read back as nonzero-is-true. CompanyContactRole_FastUpdate carries the same values
 * as plain fields and writes them with one reusable INSERT OR REPLACE command that the caller
 * supplies.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Role;
using CropRecordsPCL.Sync;
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;


namespace CropRecordsClientDB
{
    /// <summary>
    /// Each boolean property maps to one integer column of the same lowercase name, and the three
    /// Guid properties map to the key and the two link columns.
    /// </summary>
    public class CompanyContactRole : BaseRow, ICompanyContactRole
    {
        /// <summary>
        /// Primary key of the row and the value RowID returns; Guid.Empty means no ID yet, and
        /// SaveObject assigns a new Guid in that case.
        /// </summary>
        public Guid CompanyContactRoleID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Starts true on a freshly built object, but ClearObject sets it to false, so an object
        /// whose Load failed reports inactive.
        /// </summary>
        public bool Active { get; set; } = true;
        /// <summary>
        /// Gives the base row its identity, which here is simply the role's own ID.
        /// </summary>
        public override Guid RowID()
        {
            return this.CompanyContactRoleID;
        }
        /// <summary>
        /// Property. 
        /// creates a new Company object when called.
        /// Call when you need a current version of the company.
        /// </summary>
        public Company Company
        {
            get
            {
                // Builds a new Company from DBInfo and the current CompanyID on every read;
                // nothing is cached, so two reads give two separate objects and edits to one are
                // not seen through this property.
                return new Company(DBInfo, this.CompanyID);
            }
            set
            {
                // Only the ID is kept from the assigned company; assigning null stores Guid.Empty.
                if (value != null)
                    this.CompanyID = value.CompanyID;
                else
                    this.CompanyID = System.Guid.Empty;
            }
        }
        /// <summary>
        /// Property. 
        /// creates a new Contact object when called.
        /// Call when you need a current version of the Contact.
        /// </summary>
        public Contact Contact
        {
            get
            {
                // Like Company, a new Contact is built from the stored ContactID on each read.
                return new Contact(DBInfo, this.ContactID);
            }
            set
            {
                // Only ContactID is kept; null maps to Guid.Empty.
                if (value != null)
                    this.ContactID = value.ContactID;
                else
                    this.ContactID = System.Guid.Empty;
            }
        }

        /// <summary>
        /// The role flags below are each stored as an integer column; Load treats any nonzero value
        /// as true and the writers store exactly 1 or 0.
        /// </summary>
        public bool IsConsultant { get; set; }
        public bool IsFarmer { get; set; }
        public bool IsSprayOperator { get; set; }
        public bool IsHarvester { get; set; }
        public bool IsVariableRateOperator { get; set; }
        public bool IsOwner { get; set; }
        public bool IsSeederOperator { get; set; }
        public bool IsSoilTestOperator { get; set; }
        public bool IsFieldOperator { get; set; }
        public bool IsFertilizerOperator { get; set; }
        public bool IsFieldScoutingOperator { get; set; }
        public bool WholeFarmPermission { get; set; }

        public bool IsCompanyAdministrator { get; set; }

        /// <summary>
        /// Builds an empty, unsaved object: ID is Guid.Empty and Active is true, so the first Save
        /// generates an ID and takes the INSERT path.
        /// </summary>
        public CompanyContactRole(DBInfo dbinfo)
        {
            this.init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Builds and loads in one step; if the ID is empty or not in the table, the object ends up
        /// cleared, with its ID reset to Guid.Empty rather than the one passed in.
        /// </summary>
        public CompanyContactRole(DBInfo dbinfo, Guid CompanyContactRoleID)
        {
            this.init();
            this.DBInfo = dbinfo;
            this.Load(CompanyContactRoleID);
        }

        /// <summary>
        /// Sets the table and object names on the base row; both constructors call it before DBInfo
        /// is assigned.
        /// </summary>
        private void init()
        {
            this.TableName = "companycontactroles";
            this.ObjectName = "companycontactrole";
        }

        /// <summary>
        /// Loads the object from the database
        /// </summary>
        /// <param name="CompanyContactRoleIDToLoad"></param>
        /// <returns>biReturn. True if loaded, false otherwise.</returns>
        public bool Load(Guid CompanyContactRoleIDToLoad)
        {
            // The ID is set before the lookup, but on any failure ClearObject resets it, so after
            // Load(x) with x missing from the table the object's ID is Guid.Empty, not x.
            this.CompanyContactRoleID = CompanyContactRoleIDToLoad;
            bool biReturn = false;
            // An empty ID skips the query entirely and falls through to the clear-and-return-false
            // path.
            if (CompanyContactRoleIDToLoad != System.Guid.Empty)
            {
                // Locking on the DatabaseLocker type object serializes this block with every other
                // block in the process that locks the same type object, so only one of them
                // touches the database at a time.
                lock (typeof(DatabaseLocker))
                {
                    string SQL = "SELECT * FROM companycontactroles WHERE companycontactroleid=@companycontactroleid";
                    // A new connection per call, closed and disposed by the using block even if
                    // the read throws.
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                        {
                            cmd.Parameters.AddWithValue("@companycontactroleid", CompanyContactRoleIDToLoad);
                            // The adapter takes the row's TimingLogger along with the command.
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first row is used; since the WHERE matches the key, at
                                // most one row is expected.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    
                                    // The casts are direct, so a NULL or differently typed value
                                    // in any of these columns throws an InvalidCastException out
                                    // of Load instead of returning false.
                                    CompanyID = (Guid)dr["companyid"];
                                    ContactID = (Guid)dr["contactid"];
                                    // Integer columns come back from SQLite as Int64, hence the
                                    // cast to long; 0 gives false, while 1, or any other nonzero
                                    // such as 2, gives true.
                                    long isConsultant = (long)dr["isconsultant"];
                                    IsConsultant = (isConsultant != 0);
                                    long isFarmer = (long)dr["isfarmer"];
                                    IsFarmer = (isFarmer != 0);
                                    long isSprayOperator = (long)dr["issprayoperator"];
                                    IsSprayOperator = (isSprayOperator != 0);
                                    long isHarvester = (long)dr["isharvester"];
                                    IsHarvester = (isHarvester != 0);
                                    long isVariableRateOperator = (long)dr["isvariablerateoperator"];
                                    IsVariableRateOperator = (isVariableRateOperator != 0);
                                    long isSeederOperator = (long)dr["isseederoperator"];
                                    IsSeederOperator = (isSeederOperator != 0);
                                    long isSoilTestOperator = (long)dr["issoiltestoperator"];
                                    IsSoilTestOperator = (isSoilTestOperator != 0);
                                    long isFieldOperator = (long)dr["isfieldoperator"];
                                    IsFieldOperator = (isFieldOperator != 0);
                                    long isFertilizerOperator = (long)dr["isfertilizeroperator"];
                                    IsFertilizerOperator = (isFertilizerOperator != 0);
                                    long isFieldScoutingOperator = (long)dr["isfieldscoutingoperator"];
                                    IsFieldScoutingOperator = (isFieldScoutingOperator != 0);
                                    long isOwner = (long)dr["isowner"];
                                    IsOwner = (isOwner != 0);
                                    long wholeFarmPermission = (long)dr["wholefarmpermission"];
                                    WholeFarmPermission = (wholeFarmPermission != 0);
                                    // The deleted and active columns fill the base-class Deleted
                                    // flag and this class's Active flag, using the same nonzero
                                    // rule.
                                    long IsDeleted = (long)dr["deleted"];
                                    this.Deleted = (IsDeleted != 0);
                                    long IsActive = (long)dr["active"];
                                    this.Active = (IsActive != 0);
                                    long isCompanyAdministrator = (long)dr["iscompanyadministrator"];
                                    IsCompanyAdministrator = (isCompanyAdministrator != 0);
                                    
                                    biReturn = true;
                                    // ExistsInDatabase is set only on a successful read; the
                                    // failure path below sets it back to false through
                                    // ClearObject.
                                    this.ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // A failed load wipes every field, the ID included, so the caller never sees a mix of
            // the old and the requested row.
            if (biReturn == false)
                this.ClearObject();
            return biReturn;
        }

        /// <summary>
        /// Clear the object of all properties
        /// </summary>
        private void ClearObject()
        {
            // Resets all fields to their empty values; unlike a freshly built object, Active ends
            // up false here, and ExistsInDatabase is reset as well.
            this.CompanyContactRoleID = System.Guid.Empty;
            this.CompanyID = System.Guid.Empty;
            this.ContactID = System.Guid.Empty;
            IsConsultant = false;
            IsFarmer = false;
            IsSprayOperator = false;
            IsHarvester = false;
            IsVariableRateOperator = false;
            
            IsSeederOperator = false;
            IsSoilTestOperator = false;
            IsFieldOperator = false;
            IsFertilizerOperator = false;
            IsFieldScoutingOperator = false;
            IsOwner = false;
            WholeFarmPermission = false;
            this.Deleted = false;
            this.ExistsInDatabase = false;
            this.Active = false;
            IsCompanyAdministrator = false;
        }

        /// <summary>
        /// Saves through the same insert-or-update path as Save(), but passes false, so no new
        /// revision is recorded for this write.
        /// </summary>
        public void Save(Revision revision)
        {
            this.SaveObject(false);
        }

        /// <summary>
        /// Saves the object, inserting if new or using update otherwise. 
        /// WARNING WARNING WARNING WARNING: 
        ///                         Is you just want to Set IsDeleted=1
        ///                         Then set that property and call this method. 
        ///                         Do not call DELETE. Do NOT. The sync
        ///                         will not pick that up and will leave the users
        ///                         out of sync
        /// </summary>
        public void Save()
        {
            // Passes true so that NewRevision runs before the row is written.
            this.SaveObject(true);
        }


        /// <summary>
        /// Makes sure the object has an ID, checks whether that ID is already in the table, then
        /// runs UPDATE for an existing row or INSERT for a new one. The existence check and the
        /// following write take the lock separately, so the lock is released between them.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // An object built with the first constructor gets its key here on its first save, and
            // that key then drives the existence check below.
            if (this.CompanyContactRoleID == System.Guid.Empty)
                this.CompanyContactRoleID = System.Guid.NewGuid();

            bool biInDatabase = false;
            lock (typeof(DatabaseLocker))
            {
                // Only the key column is selected, because the check needs nothing beyond whether
                // any row matches.
                string SQL = "Select companycontactroleid From companycontactroles WHERE companycontactroleid=@companycontactroleid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@companycontactroleid", CompanyContactRoleID);
                    using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd,this.TimingLogger))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if ((dt != null) && (dt.Rows.Count > 0))
                            biInDatabase = true;
                    }
                    conn.Close();
                }
            }

            // A row that is found leads to UPDATE; no row, including the case where the ID was
            // generated just above, leads to INSERT.
            if (biInDatabase == true)
                this.UpdateSaved(AddRevision);
            else
                this.InsertNew(AddRevision);
        }


        /// <summary>
        /// Rewrites every column except the key for the row that has this ID, after recording a
        /// revision if asked to.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the UPDATE runs.
            if (AddRevision)
                this.NewRevision();

            lock (typeof(DatabaseLocker))
            {
                // Sets all seventeen data columns; the key appears only in the WHERE clause.
                string SQL = "UPDATE companycontactroles SET companyid=@companyid,contactid=@contactid,isconsultant=@isconsultant,isfarmer=@isfarmer,issprayoperator=@issprayoperator,isharvester=@isharvester,isvariablerateoperator=@isvariablerateoperator,isseederoperator=@isseederoperator,issoiltestoperator=@issoiltestoperator,isfieldoperator=@isfieldoperator,isfertilizeroperator=@isfertilizeroperator,isfieldscoutingoperator=@isfieldscoutingoperator,isowner=@isowner,wholefarmpermission=@wholefarmpermission,deleted=@deleted,active=@active,iscompanyadministrator=@iscompanyadministrator  WHERE companycontactroleid=@companycontactroleid;";
        using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
                    cmd.Parameters.AddWithValue("@contactid", this.ContactID);
                    // Each flag is turned into a long 1 or 0 to match the integer column format
                    // that Load reads back.
                    long isConsultant = (IsConsultant ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isconsultant", isConsultant);
                    long isFarmer = (IsFarmer ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfarmer", isFarmer);
                    long isSprayOperator = (IsSprayOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@issprayoperator", isSprayOperator);
                    long isHarvester = (IsHarvester ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isharvester", isHarvester);
                    long isVariableRateOperator = (IsVariableRateOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isvariablerateoperator", isVariableRateOperator);
                    long isSeederOperator = (IsSeederOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isseederoperator", isSeederOperator);
                    long isSoilTestOperator = (IsSoilTestOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@issoiltestoperator", isSoilTestOperator);
                    long isFieldOperator = (IsFieldOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfieldoperator", isFieldOperator);
                    long isFertilizerOperator = (IsFertilizerOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfertilizeroperator", isFertilizerOperator);
                    long isFieldScoutingOperator = (IsFieldScoutingOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfieldscoutingoperator", isFieldScoutingOperator);
                    long isOwner = (IsOwner ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isowner", isOwner);
                    long wholeFarmPermission = (WholeFarmPermission ? 1 : 0);
                    cmd.Parameters.AddWithValue("@wholefarmpermission", wholeFarmPermission);
                    // The parameters are bound by name, so their order here does not need to
                    // follow the order in the SQL text.
                    cmd.Parameters.AddWithValue("@companycontactroleid", this.CompanyContactRoleID);
                    long IsDeleted = (this.Deleted ? 1 : 0);
                    cmd.Parameters.AddWithValue("@deleted", IsDeleted);     
                    long IsActive = (this.Active ? 1 : 0);
                    cmd.Parameters.AddWithValue("@active", IsActive);
                    long Administrator = (this.IsCompanyAdministrator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@iscompanyadministrator", Administrator);

                    // The affected-row count that ExecuteNonQuery returns is not checked.
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
            // Set once the statement has run without throwing.
            this.ExistsInDatabase = true;
        }


        /// <summary>
        /// Adds the row with all eighteen columns, the key included, after recording a revision if
        /// asked to.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
                this.NewRevision();

            lock (typeof(DatabaseLocker))
            {
                // A plain INSERT; it is reached only when the earlier existence check found no row
                // with this ID.
                string SQL = "INSERT INTO companycontactroles (companycontactroleid,companyid,contactid,isconsultant,isfarmer,issprayoperator,isharvester,isvariablerateoperator,isseederoperator,issoiltestoperator,isfieldoperator,isfertilizeroperator,isfieldscoutingoperator,isowner,wholefarmpermission,deleted,active,iscompanyadministrator) VALUES (@companycontactroleid,@companyid,@contactid,@isconsultant,@isfarmer,@issprayoperator,@isharvester,@isvariablerateoperator,@isseederoperator,@issoiltestoperator,@isfieldoperator,@isfertilizeroperator,@isfieldscoutingoperator,@isowner,@wholefarmpermission,@deleted,@active,@iscompanyadministrator);";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
                    cmd.Parameters.AddWithValue("@contactid", this.ContactID);   
                    // Same 1/0 conversion and named binding as in UpdateSaved.
                    long isConsultant = (IsConsultant ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isconsultant", isConsultant);
                    long isFarmer = (IsFarmer ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfarmer", isFarmer);
                    long isSprayOperator = (IsSprayOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@issprayoperator", isSprayOperator);
                    long isHarvester = (IsHarvester ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isharvester", isHarvester);
                    long isVariableRateOperator = (IsVariableRateOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isvariablerateoperator", isVariableRateOperator);
                    long isSeederOperator = (IsSeederOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isseederoperator", isSeederOperator);
                    long isSoilTestOperator = (IsSoilTestOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@issoiltestoperator", isSoilTestOperator);
                    long isFieldOperator = (IsFieldOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfieldoperator", isFieldOperator);
                    long isFertilizerOperator = (IsFertilizerOperator? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfertilizeroperator", isFertilizerOperator);
                    long isFieldScoutingOperator = (IsFieldScoutingOperator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isfieldscoutingoperator", isFieldScoutingOperator);
                    long isOwner = (IsOwner ? 1 : 0);
                    cmd.Parameters.AddWithValue("@isowner", isOwner);
                    long wholeFarmPermission = (WholeFarmPermission ? 1 : 0);
                    cmd.Parameters.AddWithValue("@wholefarmpermission", wholeFarmPermission);
                    cmd.Parameters.AddWithValue("@companycontactroleid", this.CompanyContactRoleID);
                    long IsDeleted = (this.Deleted ? 1 : 0);
                    cmd.Parameters.AddWithValue("@deleted", IsDeleted);      
                    long IsActive = (this.Active ? 1 : 0);
                    cmd.Parameters.AddWithValue("@active", IsActive);
                    long Administrator = (this.IsCompanyAdministrator ? 1 : 0);
                    cmd.Parameters.AddWithValue("@iscompanyadministrator", Administrator);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
            // After this the object counts as stored, so a later Save on the same object goes
            // through UpdateSaved, provided the row is still in the table.
            this.ExistsInDatabase = true;
        }

        /// <summary>
        /// Marks the row deleted and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            this.Delete(true);
        }

        /// <summary>
        /// A soft delete: the row stays in the table with deleted=1, and only the revision step
        /// depends on AddRevision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            // Runs while the object still holds its ID, before ClearObject empties it below.
            if (AddRevision)
                this.NewDeletedRevision();

            lock (typeof(DatabaseLocker))
            {
                // Only the deleted column changes; the other columns keep their stored values.
                string SQL = "UPDATE companycontactroles SET deleted=1 WHERE companycontactroleid=@companycontactroleid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                {
                    conn.Open();
                    // The key is bound here, before ClearObject runs, so the statement targets the
                    // row that was loaded.
                    cmd.Parameters.AddWithValue("@companycontactroleid", this.CompanyContactRoleID);
                    cmd.ExecuteNonQuery();
                    // Clears the object after the UPDATE has run; from here on the ID is
                    // Guid.Empty, so a later Save on this object would generate a new Guid and
                    // insert a new row instead of touching the deleted one.
                    this.ClearObject();
                    conn.Close();
                }
            }
            // Set after ClearObject, which had reset it to false, so the object ends with only
            // Deleted true and every other field empty.
            this.Deleted = true;
        }
    }

    /// <summary>
    /// A plain field holder for bulk writes: the caller fills the fields and calls FastInsert2 with
    /// a shared command wrapper, and no lock, connection opening or revision step happens here.
    /// </summary>
    public class CompanyContactRole_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// All fields start empty or false, Active included, unlike CompanyContactRole, where
        /// Active starts true.
        /// </summary>
        public Guid CompanyContactRoleID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid ContactID = Guid.Empty;

        public bool IsConsultant = false;
        public bool IsFarmer = false;
        public bool IsSprayOperator = false;
        public bool IsHarvester = false;
        public bool IsVariableRateOperator = false;
        public bool IsSeederOperator = false;
        public bool IsSoilTestOperator = false;
        public bool IsFieldOperator = false;
        public bool IsFertilizerOperator = false;
        public bool IsFieldScoutingOperator = false;
        public bool IsOwner = false;
        public bool WholeFarmPermission = false;

        public bool Deleted = false;
        public bool Active = false;

        public bool IsCompanyAdministrator = false; 
        /// <summary>
        /// This property is Required and should be set to the lowercase version 
        /// of the Database table that contains this object
        /// </summary>
        private string _TableName = "companycontactroles";

        /// <summary>
        /// Returns the _TableName property
        /// </summary>
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        /// <summary>
        /// Returns the RowId that is used by this row
        /// </summary>
        public Guid UniqueRowID {  get {return this.CompanyContactRoleID; } }

        /// <summary>
        /// Insert or Update this object in the database
        /// Uses the following format for the SQL:
        /// "INSERT OR REPLACE INTO [_TableName] ([PropertyNames]) 
        ///  VALUES ([Properties.Values])"
        /// 
        /// Note: booleans are stored as integers, so the values are converted to
        /// integer before assigning them to the database.
        /// </summary>
        /// <param name="commandWrapper"></param>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws an InvalidCastException if the wrapper is not a
            // CommandWrapperSQLite.
            CommandWrapperSQLite comm = (CommandWrapperSQLite)commandWrapper;
            // With ReuseCommand true this command is used as it stands, so an earlier call on the
            // same wrapper with ReuseCommand false must already have loaded this statement and its
            // eighteen parameters in the order set up below.
            SQLiteCommand cmd = comm.Cmd1;

            // The SQL to insert data into the database is defined here
            if (ReuseCommand == false)
            {
                // Cmd1 is created on the wrapper's connection, or the old command is disposed and
                // replaced, so any earlier statement and its parameters are dropped.
                if (comm.Cmd1 == null) comm.Cmd1 = comm.Connection.CreateCommand();
                else
                {
                    comm.Cmd1.Dispose();
                    comm.Cmd1 = comm.Connection.CreateCommand();
                }
                cmd = comm.Cmd1;
                // Clear the parameters here. That is faster than creating and setting unknown parameters for this query
                cmd.Parameters.Clear();


                // INSERT OR REPLACE lets one statement serve both new and existing rows: in
                // SQLite, a row that clashes on a unique key, such as the same role ID, is
                // replaced as a whole.
                string SQL = "INSERT OR REPLACE INTO companycontactroles (companycontactroleid,companyid,contactid,isconsultant,isfarmer,issprayoperator,isharvester,isvariablerateoperator,isseederoperator,issoiltestoperator,isfieldoperator,isfertilizeroperator,isfieldscoutingoperator,isowner,wholefarmpermission,deleted,active,iscompanyadministrator) VALUES (@companycontactroleid,@companyid,@contactid,@isconsultant,@isfarmer,@issprayoperator,@isharvester,@isvariablerateoperator,@isseederoperator,@issoiltestoperator,@isfieldoperator,@isfertilizeroperator,@isfieldscoutingoperator,@isowner,@wholefarmpermission,@deleted,@active,@iscompanyadministrator);";
                cmd.CommandText = SQL;
                // The order in which the parameters are created and added fixes their positions in
                // the collection: isowner is made last and sits at index 17, even though it comes
                // before wholefarmpermission in the SQL text.
                SQLiteParameter cmdParam0 = cmd.CreateParameter();                      // add companycontactroleid
                SQLiteParameter cmdParam1 = cmd.CreateParameter();                      // add companyid
                SQLiteParameter cmdParam2 = cmd.CreateParameter();                      // add contactid
                SQLiteParameter cmdParam3 = cmd.CreateParameter();                      // add isconsultant
                SQLiteParameter cmdParam4 = cmd.CreateParameter();                      // add isfarmer
                SQLiteParameter cmdParam5 = cmd.CreateParameter();                      // add issprayoperator
                SQLiteParameter cmdParam6 = cmd.CreateParameter();                      // add isharvester
                SQLiteParameter cmdParam7 = cmd.CreateParameter();                      // add isvariablerateoperator
                SQLiteParameter cmdParam8 = cmd.CreateParameter();                      // add isseederoperator
                SQLiteParameter cmdParam9 = cmd.CreateParameter();                      // add issoiltestoperator
                SQLiteParameter cmdParam10 = cmd.CreateParameter();                     // add isfieldoperator
                SQLiteParameter cmdParam11 = cmd.CreateParameter();                     // add isfertilizeroperator
                SQLiteParameter cmdParam12 = cmd.CreateParameter();                     // add isfieldscoutingoperator
                SQLiteParameter cmdParam13 = cmd.CreateParameter();                     // add wholefarmpermission
                SQLiteParameter cmdParam14 = cmd.CreateParameter();                     // add deleted
                SQLiteParameter cmdParam15 = cmd.CreateParameter();                     // add active
                SQLiteParameter cmdParam16 = cmd.CreateParameter();                     // add iscompanyadministrator
                SQLiteParameter cmdParam17 = cmd.CreateParameter();                     // add isowner

                // The names tie each value to its placeholder in the SQL; the positions only
                // matter for the indexed assignments further down.
                cmdParam0.ParameterName = "@companycontactroleid";                      // add companycontactroleid
                cmdParam1.ParameterName = "@companyid";                                 // add companyid
                cmdParam2.ParameterName = "@contactid";                                 // add contactid
                cmdParam3.ParameterName = "@isconsultant";                              // add isconsultant
                cmdParam4.ParameterName = "@isfarmer";                                  // add isfarmer
                cmdParam5.ParameterName = "@issprayoperator";                           // add issprayoperator
                cmdParam6.ParameterName = "@isharvester";                               // add isharvester
                cmdParam7.ParameterName = "@isvariablerateoperator";                    // add isvariablerateoperator
                cmdParam8.ParameterName = "@isseederoperator";                          // add isseederoperator
                cmdParam9.ParameterName = "@issoiltestoperator";                        // add issoiltestoperator
                cmdParam10.ParameterName = "@isfieldoperator";                          // add isfieldoperator
                cmdParam11.ParameterName = "@isfertilizeroperator";                     // add isfertilizeroperator
                cmdParam12.ParameterName = "@isfieldscoutingoperator";                  // add isfieldscoutingoperator
                cmdParam13.ParameterName = "@wholefarmpermission";                      // add wholefarmpermission
                cmdParam14.ParameterName = "@deleted";                                  // add deleted
                cmdParam15.ParameterName = "@active";                                   // add active
                cmdParam16.ParameterName = "@iscompanyadministrator";                   // add iscompanyadministrator
                cmdParam17.ParameterName = "@isowner";                                  // add isowner

                // Add order sets the indexes used below: 0 key, 1 company, 2 contact, 3–12 the
                // role flags up to field scouting, 13 wholefarmpermission, 14 deleted, 15 active,
                // 16 iscompanyadministrator, 17 isowner.
                cmd.Parameters.Add(cmdParam0);                      // add companycontactroleid
                cmd.Parameters.Add(cmdParam1);                      // add companyid
                cmd.Parameters.Add(cmdParam2);                      // add contactid
                cmd.Parameters.Add(cmdParam3);                      // add isconsultant
                cmd.Parameters.Add(cmdParam4);                      // add isfarmer
                cmd.Parameters.Add(cmdParam5);                      // add issprayoperator
                cmd.Parameters.Add(cmdParam6);                      // add isharvester
                cmd.Parameters.Add(cmdParam7);                      // add isvariablerateoperator
                cmd.Parameters.Add(cmdParam8);                      // add isseederoperator
                cmd.Parameters.Add(cmdParam9);                      // add issoiltestoperator
                cmd.Parameters.Add(cmdParam10);                     // add isfieldoperator
                cmd.Parameters.Add(cmdParam11);                     // add isfertilizeroperator
                cmd.Parameters.Add(cmdParam12);                     // add isfieldscoutingoperator
                cmd.Parameters.Add(cmdParam13);                     // add wholefarmpermission
                cmd.Parameters.Add(cmdParam14);                     // add deleted
                cmd.Parameters.Add(cmdParam15);                     // add active
                cmd.Parameters.Add(cmdParam16);                     // add iscompanyadministrator
                cmd.Parameters.Add(cmdParam17);                     // add isowner
            }
            // Values are assigned by index on every call, including reused ones. For example,
            // IsOwner must go to [17] and WholeFarmPermission to [13]; shifting the Add order
            // above without changing these indexes would write flags into the wrong columns.
            cmd.Parameters[0].Value = this.CompanyContactRoleID;
            cmd.Parameters[1].Value = this.CompanyID;
            cmd.Parameters[2].Value = this.ContactID;
            // Flags become long 1 or 0, the same format the other writers use and Load expects.
            long isConsultant = (IsConsultant ? 1 : 0);
            cmd.Parameters[3].Value = isConsultant;
            long isFarmer = (IsFarmer ? 1 : 0);
            cmd.Parameters[4].Value = isFarmer;
            long isSprayOperator = (IsSprayOperator ? 1 : 0);
            cmd.Parameters[5].Value = isSprayOperator;
            long isHarvester = (IsHarvester ? 1 : 0);
            cmd.Parameters[6].Value = isHarvester;
            long isVariableRateOperator = (IsVariableRateOperator ? 1 : 0);
            cmd.Parameters[7].Value = isVariableRateOperator;
            long isSeederOperator = (IsSeederOperator ? 1 : 0);
            cmd.Parameters[8].Value = isSeederOperator;
            long isSoilTestOperator = (IsSoilTestOperator ? 1 : 0);
            cmd.Parameters[9].Value = isSoilTestOperator;
            long isFieldOperator = (IsFieldOperator ? 1 : 0);
            cmd.Parameters[10].Value = isFieldOperator;
            long isFertilizerOperator = (IsFertilizerOperator ? 1 : 0);
            cmd.Parameters[11].Value = isFertilizerOperator;
            long isFieldScoutingOperator = (IsFieldScoutingOperator ? 1 : 0);
            cmd.Parameters[12].Value = isFieldScoutingOperator;
            long isOwner = (IsOwner ? 1 : 0);
            cmd.Parameters[17].Value = isOwner;
            long wholeFarmPermission = (WholeFarmPermission ? 1 : 0);
            cmd.Parameters[13].Value = wholeFarmPermission;
            long isDeleted = (Deleted ? 1 : 0);
            cmd.Parameters[14].Value = isDeleted;
            long IsActive = (Active ? 1 : 0);
            cmd.Parameters[15].Value = IsActive;
            long Administrator = (this.IsCompanyAdministrator ? 1 : 0);
            cmd.Parameters[16].Value = Administrator;
            
            // Runs on whatever connection and transaction the wrapper's command already has;
            // opening, committing and closing are left to the caller.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders rows only by their table name through StringLogicalComparer, so two rows of the
        /// same table compare as 0 whatever their contents.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
