/*
 * Stores herbicide rate units, each with Unit, UnitOf and UnitPer strings, in a local SQLite
 * table. The constructor that takes an ID loads the row. To save, it checks whether the ID exists,
 * then updates or inserts, records a revision when asked, and raises Update or Create through
 * DBInfo.CREventSource; deleting flags the row and raises Destroy. Unlike HerbicideGroup, these
 * methods return nothing and catch no exceptions, so database errors reach the caller. Instances
 * sort by Unit.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
namespace CropRecordsClientDB
{
    public class HerbicideRateUnit : BaseRow, IComparable<HerbicideRateUnit>, IHerbicideRateUnit
    {
        override public Guid RowID() { return HerbicideRateUnitID; }

        public Guid HerbicideRateUnitID { get; set; } = System.Guid.Empty;
        public String UnitOf { get; set; } = "";
        public String UnitPer { get; set; } = "";
        public String Unit { get; set; } = "";

        /// <summary>
        /// Defaults to local-time ticks, whereas HerbicideGroup uses UTC ticks.
        /// </summary>
        public Int64 SortOrder { get; set; } = DateTime.Now.Ticks;

        public HerbicideRateUnit(DBInfo dbinfo)
        {
            init();

            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row for the ID. If the ID is Guid.Empty or no row matches, the object is
        /// cleared, including its ID.
        /// </summary>
        public HerbicideRateUnit(DBInfo dbinfo, Guid HerbicideRateUnitID)
        {
            init();

            this.DBInfo = dbinfo;

            Load(HerbicideRateUnitID);
        }
        private void init()
        {
            TableName = "herbiciderateunits";
            ObjectName = "herbiciderateunit";

        }
        /// <summary>
        /// Records a new revision and then writes; nothing here catches exceptions, so errors
        /// propagate.
        /// </summary>
        public void Save()
        {

            SaveObject(true);
        }
        /// <summary>
        /// Writes without a new revision, for callers that already hold one.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// An empty ID is first replaced by a new Guid, then the existence query chooses UPDATE or
        /// INSERT. A row with deleted = 1 still counts as existing, so saving it updates it rather
        /// than inserting a new row.
        /// </summary>
        public void SaveObject(Boolean AddRevision)
        {

            if (HerbicideRateUnitID == System.Guid.Empty)
            {
                HerbicideRateUnitID = Guid.NewGuid();

            }
            Boolean isUpdate = false;

            lock (typeof(DatabaseLocker))
            {
                const String sqlstatement = "Select herbiciderateunitid From herbiciderateunits WHERE herbiciderateunitid=@herbiciderateunitid";

                using (var connection = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqlstatement, connection))
                    {
                        connection.Open();

                        command.Parameters.AddWithValue("@herbiciderateunitid", HerbicideRateUnitID);

                        using (var sqdata = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            sqdata.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                isUpdate = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }
            if (isUpdate)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }


        /// <summary>
        /// On success it sets every property from the row. On failure ClearObject resets every
        /// property, including Deleted and ExistsInDatabase.
        /// </summary>
        public Boolean Load(Guid HerbicideRateUnitIDToLoad)
        {

            Boolean result = false;
            if (HerbicideRateUnitIDToLoad != System.Guid.Empty)
            {

                lock (typeof(DatabaseLocker))
                {

                    String sqlstatement = "SELECT * FROM herbiciderateunits WHERE herbiciderateunitid=@herbiciderateunitid";

                    using (var connection = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqlstatement, connection))
                        {
                            command.Parameters.AddWithValue("@herbiciderateunitid", HerbicideRateUnitIDToLoad);

                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sqdata = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                System.Data.DataTable dt = new System.Data.DataTable();
                                sqdata.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    System.Data.DataRow rw = dt.Rows[0];
                                    {


                                        HerbicideRateUnitID = HerbicideRateUnitIDToLoad;
                                        // The sortorder and deleted columns must hold integers for
                                        // these casts; a NULL or text value throws
                                        // InvalidCastException out of Load.
                                        SortOrder = (Int64)rw["sortorder"];

                                        UnitOf = rw["unitof"].ToString();
                                        UnitPer = rw["unitper"].ToString();
                                        // The herbiciderateunit column holds the Unit property.
                                        Unit = rw["herbiciderateunit"].ToString();
                                        Int64 lDeleted = (Int64)rw["deleted"];
                                        Deleted = (lDeleted == 0) ? false : true;
                                        result = true;
                                        ExistsInDatabase = true;
                                    }

                                }
                            }

                        }
                        connection.Close();

                    }
                }
            }
            if (!result)
            {
                ClearObject();

            }
            return result;
        }




        /// <summary>
        /// Writes all five columns of the existing row. The revision, if requested, is created
        /// before the write, and the Update event is raised only when DBInfo has an event source.
        /// </summary>
        void UpdateSaved(Boolean AddRevision)
        {

            if (AddRevision)
                NewRevision();


            lock (typeof(DatabaseLocker))
            {
                const String sqlstatement = "UPDATE herbiciderateunits SET herbiciderateunit=@herbiciderateunit,unitof=@unitof,unitper=@unitper,sortorder=@sortorder,deleted=@deleted " +
                    " WHERE herbiciderateunitid=@herbiciderateunitid;";

                using (var connection = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
                {

                    connection.Open();

                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqlstatement, connection))
                    {
                        command.Parameters.AddWithValue("@herbiciderateunit", Unit);
                        command.Parameters.AddWithValue("@unitof", UnitOf);
                        command.Parameters.AddWithValue("@unitper", UnitPer);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);
                        command.Parameters.AddWithValue("@herbiciderateunitid", HerbicideRateUnitID);

                        // Stored as 0 or 1; Load treats any nonzero value as deleted.
                        Int64 lDeleted = Deleted == false ? 0 : 1;
                        command.Parameters.AddWithValue("@deleted", lDeleted);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.HerbicideRateUnit_Changed(HerbicideRateUnitID, CREventTypeVerb.Update);


            }

        }


        /// <summary>
        /// Follows the same steps as UpdateSaved, but inserts the row and raises a Create event.
        /// </summary>
        void InsertNew(Boolean AddRevision)
        {

            if (AddRevision)
                NewRevision();


            lock (typeof(DatabaseLocker))
            {
                const String sqlstatement =
                    "INSERT INTO herbiciderateunits " +
                    "(herbiciderateunitid,herbiciderateunit,unitof,unitper,sortorder,deleted) " + " VALUES (" +
                    "@herbiciderateunitid,@herbiciderateunit,@unitof,@unitper,@sortorder,@deleted" +
                    ");";

                using (var connection = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqlstatement, connection))
                    {
                        command.Parameters.AddWithValue("@herbiciderateunit", Unit);
                        command.Parameters.AddWithValue("@unitof", UnitOf);
                        command.Parameters.AddWithValue("@unitper", UnitPer);
                        command.Parameters.AddWithValue("@sortorder", SortOrder);
                        command.Parameters.AddWithValue("@herbiciderateunitid", HerbicideRateUnitID);
                        Int64 lDeleted = Deleted == false ? 0 : 1;
                        command.Parameters.AddWithValue("@deleted", lDeleted);

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }

                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)

                    DBInfo.CREventSource.HerbicideRateUnit_Changed(HerbicideRateUnitID, CREventTypeVerb.Create);

            }

        }

        /// <summary>
        /// Resets every property to the state of a fresh instance, with a new sort order from the
        /// current ticks and ExistsInDatabase false.
        /// </summary>
        private void ClearObject()
        {
            HerbicideRateUnitID = System.Guid.Empty;
            SortOrder = DateTime.Now.Ticks;
            UnitOf = "";
            UnitPer = "";
            Unit = "";
            Deleted = false;
            ExistsInDatabase = false;


        }
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Flags the row deleted instead of removing it. The row count is not checked, so no error
        /// arises when nothing matched. The instance ends cleared, with Deleted true.
        /// </summary>
        public void Delete(bool AddRevision)
        {

            if (AddRevision)
                NewDeletedRevision();

            Guid deletedID = HerbicideRateUnitID;

            lock (typeof(DatabaseLocker))
            {
                const String sqlstatement = "Update herbiciderateunits set deleted=1 WHERE herbiciderateunitid=@herbiciderateunitid";
                using (var connection = new System.Data.SQLite.SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqlstatement, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@herbiciderateunitid", HerbicideRateUnitID);

                        command.ExecuteNonQuery();
                        // This clears HerbicideRateUnitID, so the Destroy event below is raised
                        // with the ID kept before clearing.
                        ClearObject();
                    }
                    connection.Close();
                }
            }
            // This is set after ClearObject, which had set Deleted to false.
            Deleted = true;
            if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.HerbicideRateUnit_Changed(deletedID, CREventTypeVerb.Destroy);
        }

        /// <summary>
        /// Orders by Unit using the culture-sensitive String.CompareTo, so other must not be null.
        /// Only Unit is compared, so units with the same text compare equal whatever their UnitOf
        /// or UnitPer.
        /// </summary>
        public int CompareTo(HerbicideRateUnit other)
        {
            return this.Unit.CompareTo(other.Unit);
        }
    }

}
