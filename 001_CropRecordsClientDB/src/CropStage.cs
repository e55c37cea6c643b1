/*
 * Keeps one row of the cropstages table in memory and moves it to and from SQLite. Load copies a
 * row into the properties by id, and clears them when nothing is found. SaveObject checks whether
 * the id exists, then hands off to UpdateSaved or InsertNew, which can call NewRevision before
 * writing. Delete marks the row with deleted=1 rather than removing it, then clears the object.
 * Each database method opens and closes its own connection, and failures are logged through NLog
 * and returned as false rather than thrown.
 */
using System;
using System.Data.SQLite;
using System.Data;
using CropRecordsPCL;
using NLog;
using System.Collections.Concurrent;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;


/*
######################    IMPORTANT NOTE    ###########################
// #THESE ARE AUTOMATICALLY GENERATED CLASSES. IF YOU EDIT THEM, YOUR EDITS WILL BE OVERWRITTEN THE NEXT TIME CLASS GENERATOR RUNS.
*/
namespace CropRecordsClientDB
{
    /// <summary>
    /// Members used here but not declared in this class, such as DBInfo, Deleted, ExistsInDatabase,
    /// TimingLogger and NewRevision, come from BaseRow.
    /// </summary>
    public class CropStage : BaseRow, CropRecordsPCL.Models.ICropStage
    {
        /// <summary>
        /// Gives BaseRow this row's key, which stays Guid.Empty until Load finds a row or
        /// SaveObject assigns a new Guid.
        /// </summary>
        public override Guid RowID()
        {
            return CropStageID;
        }
        public Boolean  Obsolete  {get;  set;}
        public Guid CropStageID { get; set; } = Guid.Empty;
        public String Stage { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so a stage created later gets a larger value and
        /// sorts after earlier ones in ascending order. Clear resets it the same way.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        //Constructors
        public CropStage(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads at once; if the id is Empty or has no row, Load clears the properties and the
        /// object starts blank with CropStageID Empty.
        /// </summary>
        public CropStage(DBInfo dbinfo, Guid CropStageID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropStageID);
        }
        //Public Methods

        void init()
        {
            // TableName matches the table that every SQL statement in this class uses.
            TableName = "cropstages";
            ObjectName = "cropstage";
        }

        /// <summary>
        /// Writes the row and records a new revision through NewRevision.
        /// </summary>
        public Boolean Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Writes the row without calling NewRevision, for callers such as Obj_CropStage_V1_Factory
        /// that build the revision themselves with ToDatabaseRevision.
        /// </summary>
        public Boolean Save(Revision rev)
        {
            return SaveObject(false);
        }
        public Boolean SaveObject(Boolean AddRevision)
        {
            Boolean result = false;
            try
            {
                // A new object gets its key here, before the existence check, so the check finds
                // nothing and InsertNew stores this Guid.
                if(CropStageID == Guid.Empty)
                {
                    CropStageID = Guid.NewGuid();
                }
                Boolean DatabaseHasRow = false;
                // Only the key column is selected, because the result only decides between UPDATE
                // and INSERT.
                String str = "SELECT cropstageid FROM cropstages WHERE cropstageid=@cropstageid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(str, conn))
                    {
                        command.Parameters.AddWithValue("@cropstageid", CropStageID);
                        using (DataTable dt = new DataTable())
                        {
                            // SRSQLiteDataAdapter takes TimingLogger along with the command and
                            // fills dt with the matching rows.
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                da.Fill(dt);
                            }
                            if (dt != null && dt.Rows.Count > 0) { DatabaseHasRow = true; }
                        }
                    }

                    conn.Close();
                }
                // Any row with this id takes the UPDATE path, including one already marked
                // deleted. The check and the write use separate connections.
                if (DatabaseHasRow == true) { result = (UpdateSaved(AddRevision)); } else { result = (InsertNew(AddRevision)); }
            }
            catch(Exception ex) { var logger = LogManager.GetCurrentClassLogger();  logger.Error(ex.ToString()); result = false; }
            

            return result;
        }
        public Boolean Load(Guid CropStageIDToLoad)
        {
            Boolean result = false;
            try
            {
                // An Empty id skips the query, leaves result false, and falls through to Clear.
                if (CropStageIDToLoad != Guid.Empty)
                {
                   
                    
                    String str = "SELECT * FROM cropstages WHERE cropstageid=@cropstageid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(str, conn))
                        {
                            command.Parameters.AddWithValue("@cropstageid", CropStageIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, this.TimingLogger))
                                {
                                    da.Fill(dt);
                                }
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // cropstageid is the primary key, so at most one row matches
                                    // and Rows[0] is that row.
                                    DataRow row = dt.Rows[0];
                                    CropStageID = CropStageIDToLoad;
                                     Stage = row["stage"].ToString(); 
                                   
                                     SortOrder = (Int64)row["sortorder"]; 
                                   
                                    // deleted and obsolete are INTEGER 0/1 columns read back as
                                    // Int64, and any nonzero value counts as true. A value that is
                                    // not Int64 makes the cast throw, which jumps to the catch,
                                    // returns false and skips Clear.
                                    Int64 delval = (Int64)row["deleted"];
                                    Deleted = (delval != 0);

                                     Int64 obsoleteval = (Int64)row["obsolete"];
                                     Obsolete = (obsoleteval != 0);
                                   
                                    result = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                // For an id that is not found or is Empty, Clear sets CropStageID to Empty, Stage
                // to "", SortOrder to now and Obsolete to false. Deleted and ExistsInDatabase keep
                // their previous values.
                if (result == false)
                {
                    //Clear all Properties
                     Clear();
                }

            }
            catch (Exception ex) { var logger = LogManager.GetCurrentClassLogger(); logger.Error(ex.ToString()); result = false; }

            return result;
        }
        /// <summary>
        /// Re-reads the current id; when CropStageID is Empty this only clears the object.
        /// </summary>
        public Boolean Reload()
        {
            return Load(CropStageID);
        }
        //Private Methods
        
        Boolean UpdateSaved(Boolean AddRevision)
        {
            Boolean result = false;
            try
            {
                // NewRevision runs before the UPDATE, while the properties already hold the values
                // about to be written.
                if (AddRevision == true)
                {
                    this.NewRevision();
                }
                // This UPDATE also sets obsolete, so an Obsolete change on an existing stage is
                // written here as well.
                String str = "UPDATE cropstages SET stage=@stage,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete " +
                             " WHERE cropstageid=@cropstageid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(str, conn))
                    {
                        command.Parameters.AddWithValue("@stage", Stage);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);
                        command.Parameters.AddWithValue("@cropstageid", CropStageID);
                         // Booleans are written as 1 or 0 to match the INTEGER columns that Load
                         // reads back.
                         Int64 delval = (Deleted==true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", delval);
                         Int64 obsoleteval = (Obsolete==true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsoleteval);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                result = true;
            }
            catch (Exception ex) { var logger = LogManager.GetCurrentClassLogger(); logger.Error(ex.ToString()); result = false; }
           

            return result;
        }

        /// <summary>
        /// Works like UpdateSaved but with an INSERT. A cropstageid already in the table breaks the
        /// primary key, and the exception is logged and returned as false.
        /// </summary>
        Boolean InsertNew(Boolean AddRevision)
        {
            Boolean result = false;
            try
            {
                if (AddRevision == true)
                {
                    this.NewRevision();
                }
                String str = "INSERT INTO cropstages (cropstageid,stage,deleted,obsolete,sortorder) " +
                "VALUES (@cropstageid,@stage,@deleted,@obsolete,@sortorder);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(str, conn))
                    {
                        command.Parameters.AddWithValue("@cropstageid", CropStageID);
                         Int64 delval = (Deleted==true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", delval);
                        command.Parameters.AddWithValue("@stage", Stage);
                         Int64 obsoleteval = (Obsolete==true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", obsoleteval);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
                return true;
               
            }
            catch (Exception ex) { var logger = LogManager.GetCurrentClassLogger(); logger.Error(ex.ToString()); result = false; }
           
            return result;
        }

        /// <summary>
        /// Resets the columns this class reads in Load, but leaves Deleted and ExistsInDatabase
        /// untouched.
        /// </summary>
        void Clear()
        {
            CropStageID = Guid.Empty;
            Stage = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }

        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public Boolean Delete()
        {
            return Delete(true);
        }

        public Boolean Delete(Boolean AddRevision)
        {
            Boolean result = false;
            try
            {
                if (AddRevision == true)
                {
                    // NewDeletedRevision is called while CropStageID still holds the row's id,
                    // before Clear empties it.
                    this.NewDeletedRevision();
                }
                // The row stays in the table with deleted=1, and its stage, sortorder and obsolete
                // values keep what was stored.
                String str = "Update cropstages set deleted=1 WHERE cropstageid=@cropstageid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(str, conn))
                    {

                        command.Parameters.AddWithValue("@cropstageid", CropStageID);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                // After Clear, CropStageID is Empty, so a later Save would generate a new Guid and
                // insert a new row instead of touching the deleted one. Deleted = true marks only
                // the in-memory object.
                Clear();
                Deleted = true;
                result = true;

            }
            catch (Exception ex) { var logger = LogManager.GetCurrentClassLogger(); logger.Error(ex.ToString()); result = false; }
           

            return result;
           
        }
        
       
    }
}//namespace CropRecordsClientDB
