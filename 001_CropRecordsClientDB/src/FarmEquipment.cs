/*
 * Maps one row of the farmequipment table onto an object and writes it back through short-lived
 * SQLite connections opened from DBInfo.ConnectionString; each row links an equipment ID to a farm
 * ID and carries owner and renter flags. A constructor given an ID calls Load, which either fills
 * the fields or resets them all through Clear. Save checks whether the row ID already exists to
 * choose between UPDATE and INSERT. It records a revision through the base class unless told not
 * to, then notifies DBInfo.CREventSource when one is set. Delete marks the row deleted instead of
 * removing it.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System.Data.SQLite;
using static Microsoft.Extensions.Logging.LoggerExtensions;

namespace CropRecordsClientDB
{
    public class FarmEquipment : BaseRow, IFarmEquipment
    {
        #region Public Properties

        /// <summary>
        /// Per-class NLog logger; the catch blocks below write their exception text here.
        /// </summary>
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Guid FarmEquipmentID { get; set; } = Guid.Empty;

        public Guid EquipmentID { get; set; } = Guid.Empty;

        /// <summary>
        /// Gives the base class the key used for revisions and sync, which is the same value as
        /// FarmEquipmentID.
        /// </summary>
        public override Guid RowID()
        {
            return FarmEquipmentID;
        }

        /// <summary>
        /// Each read builds a new Equipment from the current DBInfo and EquipmentID, so nothing is
        /// cached and a changed EquipmentID is seen at once. Assigning null is ignored and leaves
        /// EquipmentID as it was; assigning an object copies only its ID.
        /// </summary>
        public Equipment Equipment
        {
            get
            {
                return new Equipment(DBInfo, EquipmentID);
            }
            set
            {
                if (value != null) EquipmentID = value.EquipmentID;
            }
        }

        public Guid FarmID { get; set; } = Guid.Empty;
        /// <summary>
        /// Read-only. Like Equipment, each read constructs a new Farm_Desktop for the current
        /// FarmID.
        /// </summary>
        public Farm_Desktop Farm { get { return new Farm_Desktop(DBInfo, FarmID); } }

        public bool IsOwner { get; set; } = false;
        public bool IsRenter { get; set; } = false;

        #endregion Public Properties

        #region public methods

        /// <summary>
        /// init sets TableName and ObjectName for the base class. Every ID stays Guid.Empty until a
        /// caller fills it in or Save generates one.
        /// </summary>
        public FarmEquipment(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once, so DBInfo must be assigned before Load opens a connection. A missing row
        /// yields an object with all fields cleared rather than an exception.
        /// </summary>
        public FarmEquipment(DBInfo dbinfo, Guid FarmEquipmentID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(FarmEquipmentID);
        }

        private void init()
        {
            TableName = "farmequipment";
            ObjectName = "farmequipment";
        }

        /// <summary>
        /// Returns true only when a row with this ID is found. The ID is stored first, then either
        /// every column is copied across or Clear resets all fields. For example, Load(Guid.Empty)
        /// runs no query, returns false and leaves FarmEquipmentID empty. Exceptions are logged and
        /// reported as false.
        /// </summary>
        public bool Load(Guid FarmEquipmentIDToLoad)
        {
            var returnbool = false;
            try
            {
                FarmEquipmentID = FarmEquipmentIDToLoad;
                if (FarmEquipmentIDToLoad != Guid.Empty)
                {
                    var sqlstr = "SELECT * FROM farmequipment WHERE farmequipmentid=@farmequipmentid";
                    using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(sqlstr, con))
                        {
                            cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentIDToLoad);
                            using (var dt = new System.Data.DataTable())
                            {
                                using (var da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);

                                    // Only the first row is read, since the query filters on the
                                    // row's own ID.
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        var row = dt.Rows[0];
                                        // The Guid columns are cast directly, so a stored NULL
                                        // throws InvalidCastException, which the catch below logs.
                                        EquipmentID = (Guid)row["equipmentid"];
                                        FarmID = (Guid)row["farmid"];
                                        // SQLite returns integer columns as Int64. Here 0 maps to
                                        // false and any other value maps to true, matching the 0/1
                                        // encoding used when saving.
                                        var isownerlong = (Int64)row["isowner"];
                                        IsOwner = isownerlong == 0 ? false : true;
                                        var isrenterlong = (Int64)row["isrenter"];
                                        IsRenter = isrenterlong == 0 ? false : true;
                                        var deletedlong = (Int64)row["deleted"];
                                        Deleted = deletedlong == 0 ? false : true;
                                        returnbool = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        con.Close();
                    }
                }
                // Covers both the empty-ID case and the not-found case, so a load that finds
                // nothing does not keep values from an earlier load.
                if (returnbool == false) Clear();
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }
            return returnbool;
        }

        /// <summary>
        /// Resets every persisted field and ExistsInDatabase. It is used after a load that finds
        /// nothing and after Delete.
        /// </summary>
        private void Clear()
        {
            FarmEquipmentID = Guid.Empty;
            EquipmentID = Guid.Empty;
            FarmID = Guid.Empty;
            IsOwner = false;
            IsRenter = false; ;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Used when a revision already exists, as when a received sync revision is applied, so no
        /// new revision is recorded here.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Local edits go through here, and a new revision is recorded before the write.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Gives a never-saved object a fresh ID, then queries for that ID: a returned row sends
        /// the write to UpdateSaved, and no row sends it to InsertNew. The helpers log and return
        /// false on failure, but an exception here is logged and rethrown to the caller.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                // A new object gets its permanent ID here, so after the first Save the caller can
                // read FarmEquipmentID.
                if (FarmEquipmentID == Guid.Empty)
                    FarmEquipmentID = Guid.NewGuid();

                bool isnew = false;
                string sqlstr = "Select farmequipmentid From farmequipment WHERE farmequipmentid=@farmequipmentid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentID);
                        using (var dt = new System.Data.DataTable())
                        {
                            using (var da = new SQLiteDataAdapter(cmd))
                            {
                                da.Fill(dt);

                                // The flag is true when the row already exists, which is the case
                                // that must be updated.
                                if (dt != null && dt.Rows.Count > 0)
                                    isnew = true;

                                if (isnew)//should be update
                                {
                                    // The helpers open their own connections while this one is
                                    // still open.
                                    returnbool = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    returnbool = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                returnbool = false;
                throw; 
            }

            return returnbool;
        }

        /// <summary>
        /// Overwrites every column of the existing row by ID, recording a revision first when
        /// asked, and then raises an Update change event. Booleans are stored as 0 or 1.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                // NewRevision comes from the base class and runs before the write. Passing false
                // skips it for revisions that already exist.
                if (AddRevision) NewRevision();

                var sqlstr = "UPDATE farmequipment SET equipmentid=@equipmentid,farmid=@farmid,isowner=@isowner,isrenter=@isrenter,deleted=@deleted " +
                    " WHERE farmequipmentid=@farmequipmentid;";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        cmd.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        Int64 CIsOwner = IsOwner == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@isowner", CIsOwner);
                        Int64 CIsRenter = IsRenter == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@isrenter", CIsRenter);
                        Int64 cDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", cDeleted);
                        cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentID);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }

                // Reached only when the statement runs without throwing. The event is raised only
                // when an event source is configured.
                ExistsInDatabase = true;
                returnbool = true;
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.FarmEquipment_Changed(FarmEquipmentID, EquipmentID, FarmID, CREventTypeVerb.Update);
            }
            catch (Exception ex)
            {
                logger.Error("FarmEquipment UpdateSaved Failed: " + ex.ToString());
                returnbool = false;
            }
            return returnbool;
        }

        /// <summary>
        /// Same shape as UpdateSaved, but it inserts a new row and raises a Create event instead of
        /// an Update event.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                if (AddRevision) NewRevision();

                var sqlstr = "INSERT INTO farmequipment" +
                    " (farmequipmentid,deleted,equipmentid,farmid,isowner,isrenter)" +
                    " VALUES (@farmequipmentid,@deleted,@equipmentid,@farmid,@isowner,@isrenter);";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        // The parameters are named, so the order they are added in need not follow
                        // the column list.
                        cmd.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        Int64 CIsOwner = IsOwner == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@isowner", CIsOwner);
                        Int64 CIsRenter = IsRenter == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@isrenter", CIsRenter);
                        Int64 cDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", cDeleted);
                        cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentID);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                ExistsInDatabase = true;
                returnbool = true;
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.FarmEquipment_Changed(FarmEquipmentID, EquipmentID, FarmID, CREventTypeVerb.Create);
            }
            catch (Exception ex)
            {
                logger.Error("FarmEquipment InsertNew Failed:" + ex.ToString());
                returnbool = false;
            }
            return returnbool;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays and only deleted is set to 1. The in-memory object is then
        /// cleared, Deleted is set back to true, and a Destroy event is sent.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            var returnbool = false;
            try
            {
                // NewDeletedRevision comes from the base class and runs before the update, while
                // the fields are still populated.
                if (AddRevision) NewDeletedRevision();

                // The IDs are captured before Clear empties them, so the Destroy event still
                // carries the original FarmEquipmentID, EquipmentID and FarmID.
                var OrgGuid = FarmEquipmentID;
                var FarmGuid = EquipmentID;
                var OrgFarmID = FarmID;
                var timestmpnodote = DateTime.Now.ToUniversalTime();

                var sqlstr = "UPDATE farmequipment SET deleted=1 WHERE farmequipmentid=@farmequipmentid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();

                    using (var cmd = new SQLiteCommand(sqlstr, con))
                    {
                        cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentID);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();

                }
                // After this the object holds Guid.Empty IDs with Deleted true. A later Save on it
                // would generate a new ID rather than touch the old row.
                Clear(); //clear this
                Deleted = true;
                returnbool = true;
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.FarmEquipment_Changed(OrgGuid, FarmGuid, OrgFarmID, CREventTypeVerb.Destroy);
            }
            catch (Exception ex)
            {
                logger.Error("FarmEquipment Delete Failed: " + ex.ToString());
                returnbool = false;
            }

            return returnbool;
        }

        #endregion public methods
    }
}
