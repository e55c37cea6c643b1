/*
 * Builds SQLite connection strings from a file path and runs parameterised queries into a
 * DataTable. TryQuery opens a fresh connection for each call and holds a process-wide lock
 * throughout, so all queries run one at a time. Failures are logged and reported through the
 * return value rather than thrown.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using NLog;
using System;

namespace CropRecordsClientDB
{
    public static class SQLiteHelper
    {    

        public static string CreateSQLiteConnectionString(string DBFilePath)
        {
            // Pooled connections, capped at 100 per pool. Version=3 selects the SQLite 3 format.
            return ("Data Source=" + DBFilePath + ";Version=3;Pooling=True;Max Pool Size=100;");
        }
        public static string CreateSQLiteConnectionStringWithoutPooling(string DBFilePath)
        {
            return ("Data Source=" + DBFilePath + ";Version=3;");
        }     
        public static bool TryQuery(DBInfo dbinfo, String query, List<(string, object)> parameters, out DataTable table)
        {
            var t_success = false; //always assume the worst
            table = null;
            try
            {

                // Locks on the DatabaseLocker type object, which every call shares regardless of
                // the database file.
                lock (typeof(DatabaseLocker))
                {
                    using (var sqliteConnection = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
                    {

                        sqliteConnection.Open();

                        using (var cmd = new System.Data.SQLite.SQLiteCommand(query, sqliteConnection))
                        {
                            // Each tuple gives a parameter name as written in the query, plus its
                            // value.
                            foreach (var para in parameters)
                            {
                                cmd.Parameters.AddWithValue(para.Item1, para.Item2);
                            }
                            using (var adapter = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                            {
                                var dataTable = new DataTable();
                                // Success is reported once Fill completes. On any exception, table
                                // stays null and the result is false.
                                adapter.Fill(dataTable);
                                if (dataTable != null)
                                {
                                    table = dataTable;
                                    t_success = true;
                                }

                            }
                        }
                        sqliteConnection.Close();
                    }
                }

            }
            catch(Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

            }

            return t_success;
        }
    }
     
  

}
