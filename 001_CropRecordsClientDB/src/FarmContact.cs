/*
 * Reads and writes one farmcontacts row: a contact's role flags and permissions on one farm.
 * Constructing FarmContact with an id calls Load, which fills the properties through
 * LoadFromDataRow. SaveObject writes with the INSERT OR REPLACE statement and parameter binder
 * owned by FarmContact_FastUpdate, so the single-row path and the bulk path store the same
 * columns. Save and Delete raise FarmContact_Changed on DBInfo.CREventSource only after the SQL
 * has run, and they report failure as a false return. CopyProperties moves the shared property set
 * between the row and its DTO through IFarmContactProperties.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One row of the farmcontacts table: a contact's roles on one farm.
    /// </summary>
    public class FarmContact : BaseRow, IFarmContact
    {
        /// <summary>
        /// Identifies this row to BaseRow by its FarmContactID.
        /// </summary>
        override public Guid RowID()
        {
            return FarmContactID;
        }
        /// <summary>
        /// Stays Guid.Empty until SaveObject generates a new id, or until Load, LoadFromDataRow or
        /// FromDto sets one.
        /// </summary>
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each role flag is stored as a 0/1 integer by AddParameters and read back with != 0 in
        /// LoadFromDataRow.
        /// </summary>
        public bool IsConsultant { get; set; }
        public bool IsFarmer { get; set; }
        public bool IsOwner { get; set; }
        public bool IsSprayOperator { get; set; }
        public bool IsHarvester { get; set; }
        public bool IsVariableRateOperator { get; set; }
        public bool IsSeederOperator { get; set; }
        public bool IsSoilTestOperator { get; set; }
        public bool IsFieldOperator { get; set; }
        public bool IsFertilizerOperator { get; set; }
        public bool IsFieldScoutingOperator { get; set; }
        public bool WholeFarmPermission { get; set; }
        public bool Obsolete { get; set; }

        /// <summary>
        /// Cache behind the Contact property; it is valid only while its ContactID matches this
        /// row's ContactID.
        /// </summary>
        Contact _contact = null;
        public Contact Contact
        {
            get
            {
                // Rebuilds the contact when nothing is cached or when ContactID has changed since
                // caching, for example after LoadFromDataRow or FromDto. Without this check the
                // getter would return the contact for an earlier id.
                if (_contact == null || _contact.ContactID != ContactID)
                {
                    _contact = new Contact(DBInfo, ContactID);
                }
                return _contact;
            }
            set
            {
                _contact = value;
                // Keeps ContactID in step with the assigned object, so the next get returns this
                // same instance instead of reloading. Assigning null sets ContactID to Guid.Empty.
                ContactID = value == null ? Guid.Empty : value.ContactID;
            }
        }

        public IContact IContact
        {
            get { return Contact; }
            // The cast throws InvalidCastException for any IContact that is not a Contact.
            set { Contact = (Contact)value; }
        }

        public Farm_Desktop Farm
        {
            // Unlike Contact, this is not cached: every read constructs a new Farm_Desktop from
            // FarmID.
            get { return new Farm_Desktop(DBInfo, FarmID); }
        }

        public IFarm IFarm
        {
            get { return Farm; }
            // Only the id is kept. The getter rebuilds the farm from FarmID, and null clears it to
            // Guid.Empty.
            set { FarmID = value == null ? Guid.Empty : value.FarmID; }
        }

        public FarmContact(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        public FarmContact(DBInfo dbinfo, Guid FarmContactID)
        {
            init();
            DBInfo = dbinfo;
            // DBInfo must be set before Load, because Load opens its connection from
            // DBInfo.ConnectionString. If no row matches, the properties keep their defaults and
            // the constructor does not report it.
            Load(FarmContactID);
        }

        void init()
        {
            TableName = "farmcontacts";
            ObjectName = "farmcontact";
        }

        /// <summary>
        /// CopyProperties does not copy Deleted or ExistsInDatabase, so the DTO carries no
        /// soft-delete state from this row.
        /// </summary>
        public FarmContactDto ToDto()
        {
            var dto = new FarmContactDto();
            CopyProperties(this, dto);
            return dto;
        }

        /// <summary>
        /// Takes the values of a server DTO; ExistsInDatabase tells whether the row is stored.
        /// </summary>
        public void FromDto(FarmContactDto dto, bool existsInDatabase)
        {
            // Deleted is not among the copied values, so it keeps whatever this object held before
            // the call.
            CopyProperties(dto, this);
            ExistsInDatabase = existsInDatabase;
        }

        /// <summary>
        /// Copies the ids, the role flags, WholeFarmPermission and Obsolete. A new column has to be
        /// added here, in AddParameters, in LoadFromDataRow and in InsertSQL alike.
        /// </summary>
        static void CopyProperties(IFarmContactProperties from, IFarmContactProperties to)
        {
            to.FarmContactID = from.FarmContactID;
            to.ContactID = from.ContactID;
            to.FarmID = from.FarmID;
            to.IsConsultant = from.IsConsultant;
            to.IsFarmer = from.IsFarmer;
            to.IsOwner = from.IsOwner;
            to.IsSprayOperator = from.IsSprayOperator;
            to.IsHarvester = from.IsHarvester;
            to.IsVariableRateOperator = from.IsVariableRateOperator;
            to.IsSeederOperator = from.IsSeederOperator;
            to.IsSoilTestOperator = from.IsSoilTestOperator;
            to.IsFieldOperator = from.IsFieldOperator;
            to.IsFertilizerOperator = from.IsFertilizerOperator;
            to.IsFieldScoutingOperator = from.IsFieldScoutingOperator;
            to.WholeFarmPermission = from.WholeFarmPermission;
            to.Obsolete = from.Obsolete;
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        public bool Save(Revision rev)
        {
            // Writes the row without creating a new revision; the rev argument is not read.
            return SaveObject(false);
        }

        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                // Captured before the write, because ExistsInDatabase is set to true afterwards.
                // It chooses Create or Update for the change event.
                bool isNew = !ExistsInDatabase;
                // The id is assigned before the revision and the write, so both see the same id.
                // If a later step throws, the new id stays on the object even though nothing was
                // stored.
                if (FarmContactID == Guid.Empty)
                {
                    FarmContactID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    // INSERT OR REPLACE lets one statement serve both the first save and every
                    // later update of the same farmcontactid.
                    using (SQLiteCommand cmd = new SQLiteCommand(FarmContact_FastUpdate.InsertSQL, cnn))
                    {
                        // Deleted is passed as its own argument, so saving a soft-deleted row
                        // writes deleted=1 again instead of restoring it.
                        FarmContact_FastUpdate.AddParameters(cmd, this, Deleted);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                // The event goes out only when an event source is attached, and only after the
                // write succeeded.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FarmContact_Changed(FarmContactID, FarmID, ContactID, isNew ? CREventTypeVerb.Create : CREventTypeVerb.Update);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. The caller sees only false, and
                // ExistsInDatabase keeps its earlier value.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        public bool Load(Guid FarmContactIDToLoad)
        {
            bool Result = false;
            try
            {
                // An empty id returns false without opening a connection.
                if (FarmContactIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM farmcontacts WHERE farmcontactid=@farmcontactid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@farmcontactid", FarmContactIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    // Only Rows[0] is read. No matching row leaves the object
                                    // unchanged and returns false.
                                    if (tab.Rows.Count > 0)
                                    {
                                        LoadFromDataRow(tab.Rows[0]);
                                        Result = true;
                                    }
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        public void LoadFromDataRow(DataRow row)
        {
            // Ids are parsed from the column's string form. A NULL column gives an empty string,
            // which makes new Guid throw FormatException; Load catches this and returns false.
            FarmContactID = new Guid(row["farmcontactid"].ToString());
            ContactID = new Guid(row["contactid"].ToString());
            FarmID = new Guid(row["farmid"].ToString());
            // SQLite integer columns come back as Int64. A NULL value here would throw
            // InvalidCastException at the unboxing cast.
            IsConsultant = (Int64)row["isconsultant"] != 0;
            IsFarmer = (Int64)row["isfarmer"] != 0;
            IsOwner = (Int64)row["isowner"] != 0;
            IsSprayOperator = (Int64)row["issprayoperator"] != 0;
            IsHarvester = (Int64)row["isharvester"] != 0;
            IsVariableRateOperator = (Int64)row["isvariablerateoperator"] != 0;
            IsSeederOperator = (Int64)row["isseederoperator"] != 0;
            IsSoilTestOperator = (Int64)row["issoiltestoperator"] != 0;
            IsFieldOperator = (Int64)row["isfieldoperator"] != 0;
            IsFertilizerOperator = (Int64)row["isfertilizeroperator"] != 0;
            IsFieldScoutingOperator = (Int64)row["isfieldscoutingoperator"] != 0;
            WholeFarmPermission = (Int64)row["wholefarmpermission"] != 0;
            Deleted = (Int64)row["deleted"] != 0;
            Obsolete = (Int64)row["obsolete"] != 0;
            // Marks the row as stored, so the next Save raises Update instead of Create.
            ExistsInDatabase = true;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays with deleted=1 so the deletion can sync.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    // The revision is recorded before the row is marked, only when AddRevision is
                    // true.
                    NewDeletedRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    // Only the deleted column changes; every other column keeps its stored value.
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE farmcontacts SET deleted=1 WHERE farmcontactid=@farmcontactid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Keeps the in-memory flag in line with the database, so a later Save still writes
                // deleted=1.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FarmContact_Changed(FarmContactID, FarmID, ContactID, CREventTypeVerb.Destroy);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }
    }

    /// <summary>
    /// A farmcontacts row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class FarmContact_FastUpdate : IBaseRow_FastUpdate, IFarmContactProperties
    {
        /// <summary>
        /// The single statement used by both FarmContact.SaveObject and FastInsert2. Its 17 columns
        /// must match the parameter names bound in AddParameters. INSERT OR REPLACE rewrites the
        /// whole row, so any column left out of this list would not keep its stored value on
        /// replace.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO farmcontacts (farmcontactid,contactid,farmid,isconsultant,isfarmer,isowner,issprayoperator,isharvester,isvariablerateoperator,isseederoperator,issoiltestoperator,isfieldoperator,isfertilizeroperator,isfieldscoutingoperator,wholefarmpermission,deleted,obsolete) VALUES (@farmcontactid,@contactid,@farmid,@isconsultant,@isfarmer,@isowner,@issprayoperator,@isharvester,@isvariablerateoperator,@isseederoperator,@issoiltestoperator,@isfieldoperator,@isfertilizeroperator,@isfieldscoutingoperator,@wholefarmpermission,@deleted,@obsolete);";

        public string TableName { get; set; } = "farmcontacts";
        /// <summary>
        /// The sync row is identified by FarmContactID.
        /// </summary>
        public Guid UniqueRowID { get { return FarmContactID; } }
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public bool IsConsultant { get; set; }
        public bool IsFarmer { get; set; }
        public bool IsOwner { get; set; }
        public bool IsSprayOperator { get; set; }
        public bool IsHarvester { get; set; }
        public bool IsVariableRateOperator { get; set; }
        public bool IsSeederOperator { get; set; }
        public bool IsSoilTestOperator { get; set; }
        public bool IsFieldOperator { get; set; }
        public bool IsFertilizerOperator { get; set; }
        public bool IsFieldScoutingOperator { get; set; }
        public bool WholeFarmPermission { get; set; }
        public bool Obsolete { get; set; }
        /// <summary>
        /// This type carries its own soft-delete flag, which FastInsert2 passes to AddParameters.
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Clears first, so a command reused across rows does not pile up parameters from the
        /// previous row. Booleans are bound as 1L/0L to match the Int64 unboxing in
        /// LoadFromDataRow.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, IFarmContactProperties fc, bool deleted)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@farmcontactid", fc.FarmContactID);
            cmd.Parameters.AddWithValue("@contactid", fc.ContactID);
            cmd.Parameters.AddWithValue("@farmid", fc.FarmID);
            cmd.Parameters.AddWithValue("@isconsultant", fc.IsConsultant ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isfarmer", fc.IsFarmer ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isowner", fc.IsOwner ? 1L : 0L);
            cmd.Parameters.AddWithValue("@issprayoperator", fc.IsSprayOperator ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isharvester", fc.IsHarvester ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isvariablerateoperator", fc.IsVariableRateOperator ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isseederoperator", fc.IsSeederOperator ? 1L : 0L);
            cmd.Parameters.AddWithValue("@issoiltestoperator", fc.IsSoilTestOperator ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isfieldoperator", fc.IsFieldOperator ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isfertilizeroperator", fc.IsFertilizerOperator ? 1L : 0L);
            cmd.Parameters.AddWithValue("@isfieldscoutingoperator", fc.IsFieldScoutingOperator ? 1L : 0L);
            cmd.Parameters.AddWithValue("@wholefarmpermission", fc.WholeFarmPermission ? 1L : 0L);
            cmd.Parameters.AddWithValue("@deleted", deleted ? 1L : 0L);
            cmd.Parameters.AddWithValue("@obsolete", fc.Obsolete ? 1L : 0L);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any wrapper that is not CommandWrapperSQLite.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            // With ReuseCommand false, the previous Cmd1 is disposed and replaced by a fresh
            // command for InsertSQL on the wrapper's connection. With true, Cmd1 must already hold
            // this table's InsertSQL, or the bindings will not match its statement.
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            AddParameters(wrapper.Cmd1, this, Deleted);
            wrapper.Cmd1.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Orders rows by TableName alone, so sorting with this keeps each table's rows next to
            // one another, which is what lets FastInsert2 reuse Cmd1. Row ids play no part in the
            // order.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
