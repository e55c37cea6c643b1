/*
 * Opens the SQLite login database in a given folder, builds it on first use, and applies later
 * migration steps to it. The constructor makes sure the folder exists, creates a DBInfo for
 * LoginDB.s3db, and calls Create only when that file is missing. Create runs the table definitions
 * in one transaction and then writes a version row and a default settings row, each on its own
 * connection. It then adds the user-directory-deletion table and seeds the login flags. The Update
 * methods use the same list-then-batch pattern, except the two flag steps, which write loginflags
 * directly and set a static auth-changed flag when a row is inserted.
 */
using NLog.Common;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;


namespace CropRecordsClientDB
{
    public class LoginDB
    {


        /// <summary>
        /// Set by the constructor and read by every database method here. Replacing it through the
        /// setter points all later calls at another connection string.
        /// </summary>
        private DBInfo _dbinfo = null;
        public DBInfo dbinfo
        {
            get { return _dbinfo; }
            set { _dbinfo = value; }
        }

        string _LoginDBFolderPath = "";


        /// <summary>
        /// Constructor for LoginDB
        /// </summary>
        /// <param name="LoginDBFolderPath"></param>
        public LoginDB(
            string LoginDBFolderPath,
            CREventSource crEventSource            
            
            )
        {

            _LoginDBFolderPath = LoginDBFolderPath;

            
            // The file cannot be made in a missing folder, and Directory.CreateDirectory also
            // creates any missing parent folders.
            if (!Directory.Exists(_LoginDBFolderPath))
            {
                Directory.CreateDirectory(_LoginDBFolderPath);
            }

            string LoginDBPath = Path.Combine(_LoginDBFolderPath, "LoginDB.s3db");


            string connectionstring = SQLiteHelper.CreateSQLiteConnectionString(LoginDBPath);

            // The DBInfo must exist before Create runs, because Create and every helper it calls
            // read dbinfo.
            _dbinfo = new DBInfo(connectionstring, crEventSource);
            _dbinfo.DBUserDirectory = LoginDBFolderPath;

            // Create database if it doesnt exist
            if (!File.Exists(LoginDBPath))
            {
                // Runs only on first use. An existing file, even one missing tables, is left to
                // the Update methods.
                Create(); 
            }


        }

        /// <summary>
        /// Builds a fresh login schema and its first rows in a fixed order: tables, version row,
        /// settings row, deletion table, then flag data.
        /// </summary>
        private bool Create()
        {
            bool success = false;


            List<string> ChangesToMake = new List<string>();

            CropRecordsClientDB.ClientDeviceUser_DB.CreateTable(ChangesToMake);

            // dbversions is keyed by a GUID, and Create writes its first row below.
            ChangesToMake.Add("CREATE TABLE dbversions(" +
                    $"dbversionid GUID NOT NULL," +
                    $"version TEXT," +
                    $"CONSTRAINT dbversions_pkey PRIMARY KEY (dbversionid));");


            // showedeula defaults to 0, and the row written below sets it to 0 explicitly as well.
            ChangesToMake.Add("CREATE TABLE dbsettings(" +
                $"dbsettingid GUID NOT NULL," +
               $"showedeula INTEGER default 0," +
                $"servername Text," +
                $"CONSTRAINT dbsettings_pkey PRIMARY KEY (dbsettingid));");


            // The same definition appears in CreateTableDataRequests. Keep the two identical, or
            // databases made by either path will differ.
            ChangesToMake.Add("CREATE TABLE tabledatarequests(" +
                $"tabledatarequestid GUID NOT NULL," +
               $"clientdeviceid GUID NOT NULL," +
                $"objecttype Text," +
                 $"queueseq Text," +
                $"errors INTEGER default 0," +
                $"CONSTRAINT tabledatarequests_pkey PRIMARY KEY (tabledatarequestid));");

            // Appended last so the flags table is created in the same transaction as the others
            // before InitializeData fills it.
            LoginFlags_DB.CreateTable(ChangesToMake);


            // Unlike RunChangesToMake, this batch has no catch. A failing statement rolls back the
            // transaction, and the exception leaves Create and the constructor.
            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();

                using (var t = conn.BeginTransaction())
                {

                    foreach (string execCmd in ChangesToMake)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(execCmd, conn))
                        {
                            cmd.ExecuteNonQuery();
                        }//end of using             
                    }//end of tran

                    t.Commit();
                }//end of tran

            }//end of conn using


            // Runs only after the schema transaction has committed, since an exception above exits
            // Create before this point.
            string versionstr = "INSERT INTO dbversions (dbversionid,version) " +
                "values (@dbversionid,@version);";



            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(versionstr, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@dbversionid", Guid.NewGuid());
                    cmd.Parameters.AddWithValue("@version", "1.0.1.0");

                    cmd.ExecuteNonQuery();
                }

            }

            // Seeds the single settings row with a new GUID, showedeula 0 and a fixed server name.
            string equipstr = "INSERT INTO dbsettings (dbsettingid,showedeula,servername) " +
                "values (@dbsettingid,@showedeula,@servername);";



            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(equipstr, conn))
                {
                    conn.Open();

                    cmd.Parameters.AddWithValue("@dbsettingid", Guid.NewGuid());
                    cmd.Parameters.AddWithValue("@showedeula", 0);
                    cmd.Parameters.AddWithValue("@servername", "https://server.example");

                    cmd.ExecuteNonQuery();
                }

            }


            // Called directly so a new database gets the same table that older databases receive
            // through this update step.
            Update3_AddUserDirectoryDeletionTable(); 

            // Initialize flag data
            LoginFlags_DB.InitializeData(dbinfo);


            return success;
        }


        /// <summary>
        /// Creates only the tabledatarequests table. With no catch and a plain CREATE TABLE,
        /// running it on a database that already has the table throws SQLiteException to the
        /// caller.
        /// </summary>
        public bool CreateTableDataRequests()
        {
            bool success = false;



            List<string> ChangesToMake = new List<string>() {
                $"CREATE TABLE tabledatarequests(" +
                $"tabledatarequestid GUID NOT NULL," +
               $"clientdeviceid GUID NOT NULL," +
                $"objecttype Text," +
                 $"queueseq Text," +
                $"errors INTEGER default 0," +
                $"CONSTRAINT tabledatarequests_pkey PRIMARY KEY (tabledatarequestid));"
            };


            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();

                using (var t = conn.BeginTransaction())
                {

                    foreach (string execCmd in ChangesToMake)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(execCmd, conn))
                        {
                            cmd.ExecuteNonQuery();
                        }//end of using             
                    }//end of tran

                    t.Commit();
                }//end of tran

            }//end of conn using


            return success;
        }


        /// <summary>
        /// Same all-or-nothing batch as in Create, but failures are logged and swallowed here. As a
        /// result, the Update methods' SQLiteException filters never see statement errors.
        /// </summary>
        private void RunChangesToMake(List<string> ChangesToMake)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();

                    using (var t = conn.BeginTransaction())
                    {

                        foreach (string execCmd in ChangesToMake)
                        {
                            using (SQLiteCommand cmd = new SQLiteCommand(execCmd, conn))
                            {
                                cmd.ExecuteNonQuery();
                            }//end of using             
                        }//end of tran

                        t.Commit();
                    }//end of tran

                    conn.Close();
                }//end of conn using

            }
            catch (Exception Ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(Ex.ToString());
            }

        }


        /// <summary>
        /// Step 2 runs ClientDeviceUser_DB.Update1 as one batch.
        /// </summary>
        public bool Update2_AddColumnsToClientDeviceUserTable()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.ClientDeviceUser_DB.Update1(ChangesToMake);


                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 3 is also called from Create, so it must work both on a brand-new database and on
        /// an existing one.
        /// </summary>
        public bool Update3_AddUserDirectoryDeletionTable()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB_Standard.Models.UserDeletion.UserDirectoryDeletion_DB.CreateTable(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 4 creates the login flags table for databases made before Create included it. On
        /// newer databases the table already exists, and RunChangesToMake logs that error.
        /// </summary>
        public bool Update4_AddLoginFlagsTable()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.LoginFlags_DB.CreateTable(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 5 adds one login flag row unless a row with that same flag already exists.
        /// </summary>
        public bool Update5_TurnOnEntraLoginFlag()
        {
            bool success = false;

            try
            {
                // If no auth method flag is set, set the Entra login flag on (since that has always been our default/current login method)
                try
                {
                    using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
                    {
                        conn.Open();

                        using (var t = conn.BeginTransaction())
                        {

                            // The insert is skipped only when a row with this same flag exists,
                            // and other flags in loginflags do not affect it. ON CONFLICT(flag)
                            // needs a unique constraint or key on flag.
                            using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO loginflags (flag) VALUES (@flag) ON CONFLICT(flag) DO NOTHING;", conn))
                            {
                                cmd.Parameters.AddWithValue("@flag", "UseEntraLogin");


                                // ExecuteNonQuery returns rows affected: 1 when the row was
                                // inserted, 0 when the conflict clause skipped it.
                                // AuthMethodChanged is therefore set only on a real insert.
                                if (cmd.ExecuteNonQuery() > 0)
                                {
                                    DalbeZo.Views.Login.LoginView_WPF.AuthMethodChangedGlobal.AuthMethodChanged = true;
                                }

                            }//end of using             

                            t.Commit();
                        }//end of tran

                        conn.Close();
                    }//end of conn using
                }
                catch (Exception Ex)
                {
                    // This inner catch takes every exception and logs it, so the outer
                    // SQLiteException filter has nothing left to catch from this block.
                    NLog.LogManager.GetCurrentClassLogger().Error(Ex.ToString());
                }


            }
            catch (Exception Ex)
                when (
                    Ex is SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 6 hands dbinfo straight to ClientDeviceUser_DB.Update3 instead of building a batch.
        /// </summary>
        public bool Update6_ChangeClientDeviceUserTableFromCropRecordsToWelsarex()
        {
            bool success = false;

            try
            {

                CropRecordsClientDB.ClientDeviceUser_DB.Update3(dbinfo);

            }
            catch (Exception Ex)
                when (
                    Ex is SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Swaps UseEntraLogin for UseJalmeDorLogin.
        /// </summary>
        public bool Update7_TurnOnJalmeDorLoginFlag()
        {
            bool success = false;

            try
            {
                // Replace the Entra login flag with the JalmeDor login flag
                try
                {
                    // The delete runs and commits on its own connection before the insert. If the
                    // later insert fails, the old flag is already gone.
                    string cmdstr = "delete from loginflags WHERE flag=@flag";

                    using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(cmdstr, conn))
                        {
                            conn.Open();

                            cmd.Parameters.AddWithValue("@flag", "UseEntraLogin");

                            cmd.ExecuteNonQuery();

                        }//end of using             

                        conn.Close();
                    }//end of conn using


                    using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
                    {
                        conn.Open();

                        using (var t = conn.BeginTransaction())
                        {

                            using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO loginflags (flag) VALUES (@flag) ON CONFLICT(flag) DO NOTHING;", conn))
                            {
                                cmd.Parameters.AddWithValue("@flag", "UseJalmeDorLogin");


                                // If the replacement flag was already present, 0 rows are affected
                                // and AuthMethodChanged is left alone, even though the delete may
                                // have removed a row.
                                if (cmd.ExecuteNonQuery() > 0)
                                {
                                    DalbeZo.Views.Login.LoginView_WPF.AuthMethodChangedGlobal.AuthMethodChanged = true;
                                }

                            }//end of using             

                            t.Commit();
                        }//end of tran

                        conn.Close();
                    }//end of conn using
                }
                catch (Exception Ex)
                {
                    // Logs any failure from either the delete or the insert, and the step returns
                    // normally.
                    NLog.LogManager.GetCurrentClassLogger().Error(Ex.ToString());
                }


            }
            catch (Exception Ex)
                when (
                    Ex is SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }



    }

}
