/*
 * Defines the loginflags table, a set of case-insensitive text flags keyed by the flag itself.
 * CreateTable only appends its DDL to the caller's list, which must be executed before
 * InitializeData runs. InitializeData inserts one flag and, through ON CONFLICT DO NOTHING, can be
 * repeated without error.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class LoginFlags_DB
    {

        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE IF NOT EXISTS loginflags(flag Text NOT NULL COLLATE NOCASE ,CONSTRAINT loginflags_pkey PRIMARY KEY (flag));");
        }


        public static void InitializeData(DBInfo dbinfo)
        {
            string query = "INSERT INTO loginflags (flag) VALUES (@flag) ON CONFLICT(flag) DO NOTHING;";
            using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@flag", "UseJalmeDorLogin");
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
        }

    }
}
