/*
 * Extension methods on AirCart that list its child machine controllers and tank configurations.
 * Each query runs in two phases. First, with one connection open, it reads only the child IDs for
 * the air cart's AirCartID, skipping rows whose deleted flag is set. Then, after that connection
 * is closed, it builds each child through its ID constructor. Exceptions from either phase are
 * caught and the list gathered so far is returned, so a failure yields an empty or shorter list
 * instead of an exception.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Database = CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class AirCart_Manager
    {
        /// <summary>
        /// With includeObsolete false, rows whose obsolete column is not 0 are excluded too; with
        /// true, obsolete and current controllers are both returned as long as they are not
        /// deleted.
        /// </summary>
        public static List<AirCartMachineController> AirCartMachineControllers(this AirCart equipment, bool includeObsolete)
        {
            List<AirCartMachineController> Objects = new List<AirCartMachineController>();
            try
            {
                string SQL = "";
                if (!includeObsolete)
                {
                    SQL = "SELECT * FROM aircartmachinecontrollers WHERE ((aircartid=@aircartid) and (deleted=0) and obsolete=0);";
                }
                else
                {
                    SQL = "SELECT * FROM aircartmachinecontrollers WHERE ((aircartid=@aircartid) and (deleted=0));";
                }




                // IDs are collected first so the child constructors run only after this query's
                // connection has been closed.
                List<Guid> guids = new List<Guid>();
                using (SQLiteConnection connection = new SQLiteConnection(equipment.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
                    {
                        command.Parameters.AddWithValue("@aircartid", equipment.AirCartID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteWrapper.SRSQLiteDataAdapter adapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, equipment.TimingLogger))
                            {
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID is parsed from the column's text form; a value
                                        // that does not parse throws FormatException, which the
                                        // catch below absorbs, leaving the list empty because no
                                        // objects have been built yet.
                                        Guid Guid1 = new Guid(dr["aircartmachinecontrollerid"].ToString());

                                        guids.Add(Guid1);

                                    }
                                }
                            }
                        }
                    }
                    connection.Close();
                }


                foreach (var Guid in guids)
                {
                    // Each constructor call receives the air cart's DBInfo and one collected ID.
                    Objects.Add(new AirCartMachineController(equipment.DBInfo, Guid));
                }



            }
            catch (Exception ex)
            {

            }

            return Objects;
        }
        /// <summary>
        /// Same two-phase lookup for tank configurations, filtered only on deleted and with no
        /// obsolete option.
        /// </summary>
        public static List<AirCartTankConfiguration> AirCartTankConfigurations(this AirCart equipment)
        {
            List<AirCartTankConfiguration> states = new List<AirCartTankConfiguration>();
            try
            {
                string SQL = "SELECT * FROM aircarttankconfigurations WHERE ((aircartid=@aircartid) and (deleted=0));";




                List<Guid> guids = new List<Guid>();
                using (SQLiteConnection connection = new SQLiteConnection(equipment.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
                    {
                        command.Parameters.AddWithValue("@aircartid", equipment.AirCartID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteWrapper.SRSQLiteDataAdapter adapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, equipment.TimingLogger))
                            {
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid Guid1 = new Guid(dr["aircarttankconfigurationid"].ToString());
                                        guids.Add(Guid1);
                                    }
                                }
                            }
                        }
                    }
                    connection.Close();
                }


                foreach (var Guid in guids)
                {
                    states.Add(new AirCartTankConfiguration(equipment.DBInfo, Guid));
                }



            }
            catch (Exception ex)
            {

            }

            return states;
        }




    }


}
