/*
 * Stores product types in a SQLite table as rows with an ID, a name, a soft-delete flag and a sort
 * order. The constructor that takes an ID loads the matching row or resets the object. SaveObject
 * first checks whether the ID exists and then runs an UPDATE or an INSERT, and Delete marks the
 * row deleted without removing it. Each database step opens and closes its own connection under
 * the lock on typeof(DatabaseLocker). Failures in saving or deleting are logged through NLog and
 * reported as false.
 */
using System;
using System.Data.SQLite;
using System.Data;
using NLog;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class ProductType : BaseRow, IProductType
    {
        public override Guid RowID() { return ProductTypeID; }

        /// <summary>
        /// Guid.Empty marks an object that has no row yet; SaveObject replaces it with a new GUID.
        /// </summary>
        public Guid ProductTypeID { get; set; } = Guid.Empty;
        public string ProductTypeName { get; set; } = "";
        /// <summary>
        /// Starts at the current UTC tick count, so objects created later start with larger values.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        public ProductType(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// When the ID is Guid.Empty or no row matches, ClearObject leaves the ID empty and the
        /// other fields at their defaults.
        /// </summary>
        public ProductType(DBInfo dbinfo, Guid cropHealthID)
        {
            init();
            DBInfo = dbinfo;

            Load(cropHealthID);
        }


        void init()
        {
            TableName = "producttypes";
            ObjectName = "producttype";
        }

        /// <summary>
        /// Returns true only when a row was read. Database exceptions are not caught here, so they
        /// reach whoever called the constructor.
        /// </summary>
        bool Load(Guid producttypeID)
        {
            Boolean b = false; //True if load worked, false otherwise

            if (producttypeID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string s = "SELECT * FROM producttypes WHERE producttypeid=@producttypeid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(s, connection))
                        {
                            cmd.Parameters.AddWithValue("@producttypeid", producttypeID);

                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];

                                    //underlying properties
                                    ProductTypeID = producttypeID;
                                    ProductTypeName = row["producttypename"].ToString();

                                    // These unboxing casts need integer values in the row and
                                    // throw on anything else; any non-zero deleted value counts as
                                    // true.
                                    Int64 deleted = (Int64)row["deleted"];
                                    Deleted = (deleted != 0);
                                    SortOrder = (Int64)row["sortorder"];

                                    b = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            if (!b)
            {
                // Clearing on failure discards whatever was set before, including the ID, and
                // gives SortOrder a new tick value.
                ClearObject();
            }

            return b;
        }

        void ClearObject()
        {
            ProductTypeID = Guid.Empty;
            ProductTypeName = "";
            SortOrder = DateTime.UtcNow.Ticks;
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Calls SaveObject(false), so unlike Save() there is no NewRevision call; the sync factory
        /// uses this overload for changes that already arrive as a revision.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// A fresh object gets a new GUID first, so its first save always inserts. Exceptions from
        /// the check or the write are logged and return false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (ProductTypeID == Guid.Empty)
                {
                    ProductTypeID = Guid.NewGuid();
                }

                bool bExists = false;

                lock (typeof(DatabaseLocker))
                {
                    string sel = "Select producttypeid From producttypes WHERE producttypeid=@producttypeid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    using (SQLiteCommand cmd = new SQLiteCommand(sel, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@producttypeid", ProductTypeID);

                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                bExists = true;
                            }
                        }
                        connection.Close();
                    }
                }

                // A soft-deleted row still exists, so saving it again updates it in place.
                if (bExists)
                {
                    b = UpdateSaved(AddRevision);
                }
                else
                {
                    b = InsertNew(AddRevision);
                }

            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }
            return b;
        }

        /// <summary>
        /// Writes all non-key columns for the current ID. With AddRevision true, NewRevision is
        /// called first.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (AddRevision) { NewRevision(); }

                lock (typeof(DatabaseLocker))
                {
                    string upd = "UPDATE producttypes SET producttypename=@producttypename,deleted=@deleted,sortorder=@sortorder " +
                                  " WHERE producttypeid=@producttypeid;";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(upd, connection))
                        {
                            cmd.Parameters.AddWithValue("@producttypename", ProductTypeName);

                            cmd.Parameters.AddWithValue("@producttypeid", ProductTypeID);

                            // Stored as 0 or 1 because SQLite has no separate boolean type; Load
                            // reads any non-zero value as true.
                            Int64 deleted = (Deleted) ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleted);

                            cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                            cmd.ExecuteNonQuery();
                        }
                        connection.Close();

                        ExistsInDatabase = true;
                    }
                }
                b = true;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }
            return b;
        }

        /// <summary>
        /// Inserts a row for an ID that SaveObject has just found absent, using the same columns as
        /// UpdateSaved.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (AddRevision) { NewRevision(); }

                lock (typeof(DatabaseLocker))
                {
                    string ins = "INSERT INTO producttypes (producttypeid,deleted,producttypename,sortorder) " +
                               " VALUES (@producttypeid,@deleted,@producttypename,@sortorder);";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(ins, connection))
                        {
                            cmd.Parameters.AddWithValue("@producttypename", ProductTypeName);
                            cmd.Parameters.AddWithValue("@producttypeid", ProductTypeID);

                            Int64 deleted = (Deleted) ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleted);

                            cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                            cmd.ExecuteNonQuery();
                        }
                        connection.Close();

                        ExistsInDatabase = true;
                    }
                }
                b = true;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }
            return b;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted = 1 and leaves the row in place, then clears the object. When
        /// requested, NewDeletedRevision runs before the row is touched.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (AddRevision) { NewDeletedRevision(); }

                lock (typeof(DatabaseLocker))
                {
                    string s = "Update producttypes set deleted = 1 WHERE producttypeid=@producttypeid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    using (SQLiteCommand cmd = new SQLiteCommand(s, connection))
                    {
                        connection.Open();

                        cmd.Parameters.AddWithValue("@producttypeid", ProductTypeID);

                        cmd.ExecuteNonQuery();
                        // After this the object's ID is Guid.Empty, so a later Save() on the same
                        // object would insert a new row under a new GUID.
                        ClearObject();
                        connection.Close();
                    }
                }

                // Set after the clear, so the object still reports itself as deleted.
                Deleted = true;
                
                b = true;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }

            return b;
        }
    }
}
