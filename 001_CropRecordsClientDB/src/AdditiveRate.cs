/*
 * Maps one row of the additiverates table to an object and back, with the same load, save and
 * soft-delete flow as Additive. Column names differ from property names: Rate is stored in
 * herbiciderate, HerbicideRateUnit in herbiciderateunit, and Description in the rate column. Load,
 * UpdateSaved and InsertNew all follow that mapping. Each step opens its own SQLite connection
 * under the lock on typeof(DatabaseLocker). CompareTo lets a list of rates be sorted by unit and
 * then by amount.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class AdditiveRate : BaseRow, IComparable<AdditiveRate>, CropRecordsPCL.Models.IAdditiveRate
    {
        /// <summary>
        /// Gives the base class this row's key, AdditiveRateID.
        /// </summary>
        public override Guid RowID()
        {
            return AdditiveRateID;
        }

        /// <summary>
        /// Guid.Empty means not yet stored. SaveObject assigns a new Guid before the existence
        /// check.
        /// </summary>
        public Guid AdditiveRateID { get; set; } = Guid.Empty;
        public Guid AdditiveID { get; set; } = Guid.Empty;
        /// <summary>
        /// Has no initializer, so it starts at 0. It is stored in the herbiciderate column.
        /// </summary>
        public double Rate { get; set; }
        public string HerbicideRateUnit { get; set; } = "";
        public string Formulation { get; set; } = "";
        /// <summary>
        /// Stored in and read from the column named rate.
        /// </summary>
        public string Description { get; set; } = "";

        public AdditiveRate(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// init sets the table and object names before Load runs. When no row matches, the object
        /// is cleared but keeps the requested AdditiveRateID.
        /// </summary>
        public AdditiveRate(DBInfo dbinfo, Guid AdditiveRateID)
        {
            init();
            DBInfo = dbinfo;
            Load(AdditiveRateID);
        }

        private void init()
        {
            TableName = "additiverates";
            ObjectName = "additiverate";
        }

        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// The revision argument is not read. Saving goes through SaveObject(false), so no new
        /// revision is recorded. Obj_AdditiveRate_V1_Factory calls this after building a revision
        /// from incoming sync data.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        public void SaveObject(bool AddRevision)
        {
            // Giving a new object its key first means UpdateSaved or InsertNew always writes a
            // non-empty ID.
            if (AdditiveRateID == Guid.Empty)
                AdditiveRateID = Guid.NewGuid();

            bool ExistsInDB = false;

            // The existence check and the later write each take the lock separately.
            lock (typeof(DatabaseLocker))
            {
                String CheckCommandText = "Select additiverateid From additiverates WHERE additiverateid=@additiverateid";

                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand CheckCommand = new SQLiteCommand(CheckCommandText, dbcon))
                {
                    dbcon.Open();
                    CheckCommand.Parameters.AddWithValue("@additiverateid", AdditiveRateID);
                    using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(CheckCommand, TimingLogger))
                    {
                        DataTable table = new DataTable();
                        adapter.Fill(table);
                        if (table != null && table.Rows.Count > 0)
                            ExistsInDB = true;
                    }
                    dbcon.Close();
                }
            }


            if (ExistsInDB)
                UpdateSaved(AddRevision);
            else
                InsertNew(AddRevision);

        }

        public bool Load(Guid AdditiveRateIDToLoad)
        {
            bool Successful = false;

            // An empty ID skips the query. ClearObject then runs and the ID stays Guid.Empty.
            if (AdditiveRateIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    String SelectCommandText = "SELECT * FROM additiverates WHERE additiverateid=@additiverateid";

                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand SelectCommand = new SQLiteCommand(SelectCommandText, dbcon))
                        {
                            SelectCommand.Parameters.AddWithValue("@additiverateid", AdditiveRateIDToLoad);

                            using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(SelectCommand, TimingLogger))
                            {
                                DataTable table = new DataTable();
                                adapter.Fill(table);
                                if (table != null && table.Rows.Count > 0)
                                {
                                    DataRow r = table.Rows[0];
                                    AdditiveRateID = AdditiveRateIDToLoad;
                                    AdditiveID = (Guid)r["additiveid"];
                                    // The unboxing cast needs the cell to come back as a double. A
                                    // value that arrives as a long or as DBNull throws
                                    // InvalidCastException.
                                    Rate = (Double)r["herbiciderate"];
                                    HerbicideRateUnit = r["herbiciderateunit"].ToString();
                                    Formulation = r["formulation"].ToString();
                                    // Description is filled from the column named rate, matching
                                    // the @rate parameter in UpdateSaved and InsertNew.
                                    Description = r["rate"].ToString();
                                    long deleted = (long)r["deleted"];
                                    // Any nonzero deleted value, such as 1, reads as true.
                                    Deleted = deleted != 0 ? true : false;

                                    Successful = true;

                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }
            }

            // The requested ID is put back after clearing so a later Save inserts a row under it.
            if (!Successful)
            {
                ClearObject();
                AdditiveRateID = AdditiveRateIDToLoad;
            }

            return Successful;
        }

        void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the UPDATE, while the properties hold the new
            // values.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                String UpdateCommandText = "UPDATE additiverates SET additiveid=@additiveid,herbiciderate=@herbiciderate,herbiciderateunit=@herbiciderateunit,formulation=@formulation,rate=@rate,deleted=@deleted " +
                    " WHERE additiverateid=@additiverateid;";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand InsertCommand = new SQLiteCommand(UpdateCommandText, dbcon))
                    {
                        InsertCommand.Parameters.AddWithValue("@additiveid", AdditiveID);
                        InsertCommand.Parameters.AddWithValue("@herbiciderate", Rate);
                        InsertCommand.Parameters.AddWithValue("@herbiciderateunit", HerbicideRateUnit);
                        InsertCommand.Parameters.AddWithValue("@formulation", Formulation);
                        // Description goes into the rate column; Rate went into herbiciderate
                        // above.
                        InsertCommand.Parameters.AddWithValue("@rate", Description);
                        InsertCommand.Parameters.AddWithValue("@additiverateid", AdditiveRateID);
                        long deleted = Deleted ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@deleted", deleted);

                        InsertCommand.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                ExistsInDatabase = true;
            }


        }

        void InsertNew(bool AddRevision)
        {
            // NewRevision first, then the INSERT, as in UpdateSaved.
            if (AddRevision)
                NewRevision();

            lock (typeof(DatabaseLocker))
            {
                // Values are bound by parameter name, so the order of the AddWithValue calls below
                // need not match the column list.
                String InsertCommandText = "INSERT INTO additiverates (additiverateid,additiveid,herbiciderate,herbiciderateunit,formulation,rate,deleted) VALUES (@additiverateid,@additiveid,@herbiciderate,@herbiciderateunit,@formulation,@rate,@deleted);";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand InsertCommand = new SQLiteCommand(InsertCommandText, dbcon))
                    {
                        InsertCommand.Parameters.AddWithValue("@additiveid", AdditiveID);
                        InsertCommand.Parameters.AddWithValue("@herbiciderate", Rate);
                        InsertCommand.Parameters.AddWithValue("@herbiciderateunit", HerbicideRateUnit);
                        InsertCommand.Parameters.AddWithValue("@formulation", Formulation);
                        InsertCommand.Parameters.AddWithValue("@rate", Description);
                        InsertCommand.Parameters.AddWithValue("@additiverateid", AdditiveRateID);
                        long deleted = Deleted ? 1 : 0;
                        InsertCommand.Parameters.AddWithValue("@deleted", deleted);

                        InsertCommand.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                ExistsInDatabase = true;
            }


        }

        /// <summary>
        /// Resets the stored fields to their defaults. It leaves ExistsInDatabase unchanged, so
        /// after a failed Load that flag keeps the value it held before.
        /// </summary>
        private void ClearObject()
        {
            AdditiveRateID = Guid.Empty;
            AdditiveID = Guid.Empty;
            Rate = 0;
            HerbicideRateUnit = "";
            Formulation = "";
            Description = "";
            Deleted = false;
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row remains with deleted=1. NewDeletedRevision runs before the UPDATE,
        /// while AdditiveRateID still holds the key.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
                NewDeletedRevision();

            lock (typeof(DatabaseLocker))
            {
                String UpdateCommandText = "Update additiverates set deleted=1 WHERE additiverateid=@additiverateid";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand UpdateCommand = new SQLiteCommand(UpdateCommandText, dbcon))
                {
                    dbcon.Open();
                    UpdateCommand.Parameters.AddWithValue("@additiverateid", AdditiveRateID);
                    UpdateCommand.ExecuteNonQuery();
                    // Clearing after the UPDATE empties AdditiveRateID, so this object no longer
                    // points at the deleted row.
                    ClearObject();
                    dbcon.Close();
                }
            }

            // ClearObject had reset Deleted to false; this sets it back to true.
            Deleted = true;

        }

        /// <summary>
        /// Orders by HerbicideRateUnit using string.CompareTo, then by Rate when the units are
        /// equal. Two rates in the same unit with amounts 2 and 4 compare as negative, so the 2
        /// sorts first. When units differ, the amounts are ignored. other must not be null, since
        /// its unit is read directly.
        /// </summary>
        public int CompareTo(AdditiveRate other)
        {
            int herbiciderateunitcomparison = HerbicideRateUnit.CompareTo(other.HerbicideRateUnit);
            if (herbiciderateunitcomparison == 0)
                return Rate.CompareTo(other.Rate);
            else
                return herbiciderateunitcomparison;

        }
    }
}
