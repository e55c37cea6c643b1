/*
 * Maps one row of the cropreportfields SQLite table to an object that can be loaded, saved and
 * soft-deleted. Load reads the row by ID and passes it to LoadFromDataRow, or calls Clear when no
 * row comes back. SaveObject first checks whether the ID already has a row and then hands off to
 * UpdateSaved or InsertNew, each of which opens its own connection. Save() and Delete() record a
 * revision through the base class before writing, while Save(Revision) and Delete(false) write
 * without one. Deleting sets the deleted column to 1 and keeps the row.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CropReportField : ReportFieldBaseRow, ICropReportField
    {
        /// <summary>
        /// Primary key; `new` hides a base member of the same name, and RowID returns this
        /// property. Guid.Empty means no ID has been assigned yet, and SaveObject generates a fresh
        /// one in that case.
        /// </summary>
        public new Guid CropReportFieldID { get; set; } = Guid.Empty;
        public Guid CropReportID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// The four text columns default to empty strings. LoadFromDataRow reads them back with
        /// ToString, so a NULL column loads as an empty string.
        /// </summary>
        public String Notes { get; set; } = "";
        public String RecroppingRestrictions { get; set; } = "";
        public String Annuals { get; set; } = "";
        public String WinterAnnualsPerennials { get; set; } = "";

        public override Guid RowID()
        {
            return CropReportFieldID;
        }

        /// <summary>
        /// Each get builds a fresh Field from the current FieldID. Set copies only the given
        /// object's FieldID, so assigning null throws a NullReferenceException.
        /// </summary>
        public Field Field
        {
            get => new Field(DBInfo, FieldID);
            set => FieldID = value.FieldID;
        }

        /// <summary>
        /// Same mapping as Field, exposed through the interface type. The getter still builds a
        /// concrete Field.
        /// </summary>
        public IField IField
        {
            get => new Field(DBInfo, FieldID);
            set => FieldID = value.FieldID;
        }

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Leaves every property at its default and does not touch the database. Set the properties
        /// and call Save, or call Load.
        /// </summary>
        public CropReportField(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Runs Load at once. If no row matches, the object is left cleared and its ID is
        /// Guid.Empty rather than the requested ID.
        /// </summary>
        public CropReportField(DBInfo dbinfo, Guid CropReportFieldID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropReportFieldID);
        }

        /// <summary>
        /// Sets the table and object names that the base class holds for this row type.
        /// </summary>
        private void init()
        {
            TableName = "cropreportfields";
            ObjectName = "cropreportfield";
        }

        /// <summary>
        /// Reloads the current ID. If the ID is empty, no query runs and the object is cleared, so
        /// this returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(CropReportFieldID);
        }

        /// <summary>
        /// Returns true only when a row was found. The ID is assigned before the lookup, but Clear
        /// resets it to empty on a miss, so after a failed load CropReportFieldID is Guid.Empty.
        /// Exceptions are logged and give false, and reset every field as a miss does.
        /// </summary>
        public bool Load(Guid CropReportFieldIDToLoad)
        {
            CropReportFieldID = CropReportFieldIDToLoad;
            Boolean returnvalue = false;
            try
            {
                // An empty ID skips the query. returnvalue then stays false and Clear runs below.
                if (CropReportFieldIDToLoad != Guid.Empty)
                {
                    String SQLStatement = "SELECT * FROM cropreportfields WHERE cropreportfieldid=@cropreportfieldid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                        {
                            Command1.Parameters.AddWithValue("@cropreportfieldid", CropReportFieldIDToLoad);
                            using (DataTable dataTable = new DataTable())
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command1))
                            {
                                adapter.Fill(dataTable);
                                // cropreportfieldid is the primary key, so at most one row can
                                // match and only Rows[0] is read.
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    DataRow dr1 = dataTable.Rows[0];
                                    LoadFromDataRow(dr1);
                                    returnvalue = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
                if (!returnvalue)
                {
                    Clear();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                Clear();
            }
            return returnvalue;
        }

        /// <summary>
        /// Also usable with a row from a wider query, provided it carries every column named here.
        /// The Guid and Int64 casts throw InvalidCastException if a column is NULL or holds another
        /// type.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            CropReportFieldID = (Guid)dr1["cropreportfieldid"];
            CropReportID = (Guid)dr1["cropreportid"];
            FieldID = (Guid)dr1["fieldid"];
            Notes = dr1["notes"].ToString();
            RecroppingRestrictions = dr1["recroppingrestrictions"].ToString();
            Annuals = dr1["annuals"].ToString();
            WinterAnnualsPerennials = dr1["winterannualsperennials"].ToString();

            Int64 intdeleted = (Int64)dr1["deleted"];
            // Any non-zero value counts as deleted. For example, 2 gives true, and only 0 gives
            // false.
            Deleted = (intdeleted == 0 ? false : true);
            // Set only after all columns were read, so a cast failure above leaves this flag
            // unchanged.
            ExistsInDatabase = true;
        }

        /// <summary>
        /// Also resets the ID, which is why a failed Load leaves CropReportFieldID as Guid.Empty.
        /// </summary>
        private void Clear()
        {
            CropReportFieldID = Guid.Empty;
            CropReportID = Guid.Empty;
            FieldID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
            Notes = "";
            RecroppingRestrictions = "";
            Annuals = "";
            WinterAnnualsPerennials = "";
        }

        /// <summary>
        /// Writes the row without calling NewRevision, unlike Save().
        /// </summary>
        public new bool Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Calls NewRevision before the write, whether it ends up as an insert or an update.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Decides between update and insert by whether the ID is already in the table. Exceptions
        /// from the lookup are logged and rethrown. UpdateSaved and InsertNew catch their own
        /// exceptions and return false instead.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (CropReportFieldID == Guid.Empty)
                {
                    // A newly generated ID cannot match a stored row, so the first save of a new
                    // object always takes the insert path.
                    CropReportFieldID = Guid.NewGuid();
                }
                Boolean doUpdate = false;
                // The existence check runs on this connection. The write then opens a second
                // connection while this one is still open.
                String SQLStatement = "Select cropreportfieldid From cropreportfields WHERE cropreportfieldid=@cropreportfieldid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportfieldid", CropReportFieldID);
                        using (DataTable dataTable = new DataTable())
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command1))
                        {
                            adapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                doUpdate = true;
                            }
                            if (doUpdate)
                            {
                                returnvalue = UpdateSaved(AddRevision);
                            }
                            else
                            {
                                returnvalue = InsertNew(AddRevision);
                            }
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                returnvalue = false;

                throw;
            }
            return returnvalue;
        }

        /// <summary>
        /// NewRevision runs before the UPDATE. If the UPDATE then fails, the revision call has
        /// already happened and the method still returns false.
        /// </summary>
        private Boolean UpdateSaved(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                String SQLStatement = "UPDATE cropreportfields SET cropreportid=@cropreportid,fieldid=@fieldid,notes=@notes,recroppingrestrictions=@recroppingrestrictions,annuals=@annuals,winterannualsperennials=@winterannualsperennials,deleted=@deleted  WHERE cropreportfieldid=@cropreportfieldid;";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportid", CropReportID);
                        Command1.Parameters.AddWithValue("@fieldid", FieldID);
                        Command1.Parameters.AddWithValue("@notes", Notes);
                        Command1.Parameters.AddWithValue("@recroppingrestrictions", RecroppingRestrictions);
                        Command1.Parameters.AddWithValue("@annuals", Annuals);
                        Command1.Parameters.AddWithValue("@winterannualsperennials", WinterAnnualsPerennials);

                        // Stored as INTEGER 0 or 1, which matches how LoadFromDataRow reads the
                        // column back.
                        Int64 intdeleted = (Deleted == false ? 0 : 1);
                        Command1.Parameters.AddWithValue("@deleted", intdeleted);

                        Command1.Parameters.AddWithValue("@cropreportfieldid", CropReportFieldID);
                        Command1.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                returnvalue = true;
            }
            catch (Exception e)
            {
                logger.Error("CropReportField UpdateSaved Failed: " + e.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        /// <summary>
        /// Runs only when the existence check found no row. A key conflict raised here is logged
        /// and returns false rather than throwing.
        /// </summary>
        private Boolean InsertNew(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                String SQLStatement = "INSERT INTO cropreportfields (cropreportfieldid,deleted,fieldid,notes,recroppingrestrictions,annuals,winterannualsperennials,cropreportid) VALUES (@cropreportfieldid,@deleted,@fieldid,@notes,@recroppingrestrictions,@annuals,@winterannualsperennials,@cropreportid);";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportid", CropReportID);
                        Command1.Parameters.AddWithValue("@fieldid", FieldID);
                        Command1.Parameters.AddWithValue("@notes", Notes);
                        Command1.Parameters.AddWithValue("@recroppingrestrictions", RecroppingRestrictions);
                        Command1.Parameters.AddWithValue("@annuals", Annuals);
                        Command1.Parameters.AddWithValue("@winterannualsperennials", WinterAnnualsPerennials);

                        Int64 intdeleted = (Deleted == false ? 0 : 1);
                        Command1.Parameters.AddWithValue("@deleted", intdeleted);

                        Command1.Parameters.AddWithValue("@cropreportfieldid", CropReportFieldID);
                        Command1.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                returnvalue = true;
            }
            catch (Exception e)
            {
                logger.Error("CropReportField InsertNew Failed:" + e.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        /// <summary>
        /// Soft-deletes and records a deleted revision.
        /// </summary>
        public override bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Marks the row deleted without removing it. The other columns stay as they are, and Load
        /// still finds the row, now with Deleted true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                DateTime RevisionDate = DateTime.Now.ToUniversalTime();

                String SQLStatement = "Update cropreportfields set deleted=1 WHERE cropreportfieldid=@cropreportfieldid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportfieldid", CropReportFieldID);
                        Command1.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // The in-memory flag changes only after the statement ran without an exception.
                Deleted = true;
                returnvalue = true;
            }
            catch (Exception e)
            {
                logger.Error("CropReportField Delete Failed: " + e.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }
    }
}
