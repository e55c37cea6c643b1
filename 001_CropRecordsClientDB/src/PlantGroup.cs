/*
 * Gives active-record access to the plantgroups table: an instance holds one plant group's ID,
 * name and deleted flag, and reads or writes its own row. Each operation opens a fresh SQLite
 * connection from DBInfo.ConnectionString, so DBInfo must be set before Load, Save or Delete runs.
 * SaveObject picks UPDATE or INSERT by first querying for the ID. Save() and Delete() also request
 * a revision from the BaseRow members, while Save(Revision) and Delete(false) write the row
 * without one. Deletes are soft, and exceptions are logged through NLog and reported as a false
 * return.
 */
using System;
using System.Data;
using NLog;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class PlantGroup : BaseRow, CropRecordsPCL.Models.IPlantGroup
    {
        public Guid PlantGroupID { get; set; } = Guid.Empty;
        public string PlantGroupName { get; set; } = "";
        
         
        /// <summary>
        /// Until the first save this is Guid.Empty; SaveObject assigns a new GUID at that point.
        /// </summary>
        public override Guid RowID()
        {
            return PlantGroupID;
        }

         
        public PlantGroup(DBInfo dbinfo)
        {

            init();

            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// init and the DBInfo assignment must run before Load, which builds its connection from
        /// DBInfo; an ID not found in the table leaves the object cleared, with ExistsInDatabase
        /// false.
        /// </summary>
        public PlantGroup(DBInfo dbinfo, Guid PlantGroupID)
        {
            init();

            this.DBInfo = dbinfo;

            Load(PlantGroupID);
        }

        private void init()
        {
            TableName = "plantgroups";
            ObjectName = "plantgroup";
        }
         
        /// <summary>
        /// Local edits go through here: SaveObject(true) makes UpdateSaved or InsertNew call
        /// NewRevision before writing the row.
        /// </summary>
        public void Save()
        {

            SaveObject(true);

        }

        /// <summary>
        /// Writes with AddRevision false, so no further revision is requested;
        /// Obj_PlantGroup_V1_Factory uses this path when applying a received revision.
        /// </summary>
        public void Save(Revision rev)
        {

            SaveObject(false);

        }

        public bool SaveObject(bool AddRevision)
        {
            bool blnReturn = false;

            try
            {
                 

                // A new object gets its key here, so an insert never stores Guid.Empty as the
                // primary key.
                if (PlantGroupID == Guid.Empty)
                {
                    PlantGroupID = Guid.NewGuid();
                }

                bool blnThisRecordExistsInTheDatabaseAlready = false;

                // The existence check runs on its own connection, which is closed before
                // UpdateSaved or InsertNew opens another.
                string qry = "Select plantgroupid From plantgroups WHERE plantgroupid=@plantgroupid";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, cn))
                    {
                        cmd.Parameters.AddWithValue("@plantgroupid", PlantGroupID);

                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                dataAdapter.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    blnThisRecordExistsInTheDatabaseAlready = true;
                                     
                                }
                            }
                        }
                    }
                    cn.Close();
                }


                // True picks UPDATE and false picks INSERT; that call's result is returned, and an
                // exception anywhere above is logged and returns false.
                if (blnThisRecordExistsInTheDatabaseAlready == true)
                {
                    blnReturn = UpdateSaved(AddRevision);
                }
                else
                {
                    blnReturn = InsertNew(AddRevision);
                   
                }
            }
            catch (Exception Ex)
            {

                var logger = LogManager.GetCurrentClassLogger();
                logger.Error(Ex.ToString());


            }

            return blnReturn;
        }

      


        public bool Load(Guid PlantGroupIDToLoad)
        {
            bool blnReturn = false;

            try
            {

                // An empty ID skips the query and falls through to Clear, so the method returns
                // false.
                if (PlantGroupIDToLoad != Guid.Empty)
                {


                    string SQLQuery = "SELECT * FROM plantgroups WHERE plantgroupid=@plantgroupid";

                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQLQuery, cn))
                        {
                            cmd.Parameters.AddWithValue("@plantgroupid", PlantGroupIDToLoad);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    dataAdapter.Fill(dt);

                                    if (dt != null && dt.Rows.Count > 0)
                                    {

                                        DataRow row = dt.Rows[0];


                                        PlantGroupID = PlantGroupIDToLoad;
                                        PlantGroupName = row["plantgroupname"].ToString();
                                         

                                        // The deleted column is an INTEGER read back as long; 0
                                        // maps to false and any other value maps to true, so a
                                        // stored 1 gives true.
                                        long LongDeleted = (long)row["deleted"];
                                        Deleted = LongDeleted == 0 ? false : true;
                                         


                                        blnReturn = true;

                                        ExistsInDatabase = true;

                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }

                // On any miss the fields are reset so the object does not keep stale values.
                if (blnReturn == false)
                {
                    Clear();
                }

            }
            catch (Exception Ex)
            {
                var logger = LogManager.GetCurrentClassLogger();
                logger.Error(Ex.ToString());

            }

            return blnReturn;
        }

        private bool UpdateSaved(bool AddRevision)
        {
            bool blnReturn = false;
            try
            {

                 
                if (AddRevision == true)
                {
                    // NewRevision is called before the UPDATE runs, so it still happens when the
                    // UPDATE later throws.
                    NewRevision();
                }

                DateTime DatetimeNow = DateTime.Now.ToUniversalTime();


                string qry = "UPDATE plantgroups SET plantgroupname=@plantgroupname,deleted=@deleted  WHERE plantgroupid=@plantgroupid;";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, cn))
                    {
                        cmd.Parameters.AddWithValue("@plantgroupname", PlantGroupName);
                        cmd.Parameters.AddWithValue("@plantgroupid", PlantGroupID);

                        // The flag is stored as 1 or 0 to fit the INTEGER deleted column.
                        Int64 intSelected = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intSelected);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }


                ExistsInDatabase = true;


                blnReturn = true;
            }
            catch (Exception Ex)
            {

                var logger = LogManager.GetCurrentClassLogger();
                logger.Error(Ex.ToString());
                blnReturn = false;

            }

            return blnReturn;
        }


        private bool InsertNew(bool AddRevision)
        {

            bool blnReturn = false;
            try
            {

 
                if (AddRevision)
                {
                    NewRevision();
                }



                // Parameters are bound by name, so the order in which they are added below need
                // not match the column list.
                string qry = "INSERT INTO plantgroups (plantgroupid,plantgroupname,deleted) VALUES (@plantgroupid,@plantgroupname,@deleted);";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, cn))
                    {
                        cmd.Parameters.AddWithValue("@plantgroupid", PlantGroupID);

                        Int64 intSelected = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intSelected);

                        cmd.Parameters.AddWithValue("@plantgroupname", PlantGroupName);
                        cmd.ExecuteNonQuery();

                    }
                    cn.Close();
                }
                ExistsInDatabase = true;

                blnReturn = true;
            }
            catch (Exception Ex)
            {
                var logger = LogManager.GetCurrentClassLogger();
                logger.Error(Ex.ToString());
                blnReturn = false;

            }

            return blnReturn;
        }

      

        /// <summary>
        /// Resets only the ID, the name and ExistsInDatabase; Deleted keeps its value, which Delete
        /// relies on when it sets the flag after clearing.
        /// </summary>
        private void Clear()
        {
            PlantGroupID = Guid.Empty;
            PlantGroupName = "";
           

            ExistsInDatabase = false;
        }
        public bool Delete()
        {
            return Delete(true);
        }

        public bool Delete(bool AddRevision)
        {
            bool blnReturn = false;

            try
            {




                if (AddRevision == true)
                {
                    // The deleted revision is requested before the row is marked, and only when
                    // AddRevision is true.
                    NewDeletedRevision();
                }

                
                // Soft delete: the row stays in the table and only its deleted flag becomes 1.
                string qry = "Update plantgroups set deleted=1 WHERE plantgroupid=@plantgroupid";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, cn))
                    {
                        cmd.Parameters.AddWithValue("@plantgroupid", PlantGroupID);
                         
                        cmd.ExecuteNonQuery();

                    }
                    cn.Close();
                }

                // Afterwards the object no longer holds the row's ID or name, so a later Save
                // would get a fresh GUID and insert a new row; only Deleted stays true.
                Clear();
                Deleted = true;


                blnReturn = true;
            }
            catch (Exception Ex)
            {

                var logger = LogManager.GetCurrentClassLogger();
                logger.Error(Ex.ToString());

                blnReturn = false;
            }


            return blnReturn;
        }

    }
}
