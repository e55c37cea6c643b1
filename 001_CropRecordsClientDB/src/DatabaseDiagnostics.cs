/*
 * Runs ad hoc SQL text against a SQLite file and returns the rows as a DataTable. The text first
 * loses its whole-line "--" comments, then has its quoted GUID literals rewritten as hex blob
 * literals. Only then is it run over a connection string built without pooling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public static class DatabaseDiagnostics
    {
        public static DataTable RunQuery(string DatabasePath, string QueryText)
        {
            DataTable ret = null;
            string ConnectionString = SQLiteHelper.CreateSQLiteConnectionStringWithoutPooling(DatabasePath);
            // Comments are stripped before GUIDs are rewritten, so a GUID on a dropped comment
            // line is never parsed.
            string QueryString = DatabaseDiagnostics.ReplaceGuids(DatabaseDiagnostics.RemoveCommentsFromQueryString(QueryText));
            using(SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(QueryString, connection))
                {
                    DataTable dt = new DataTable();
                    SQLiteDataAdapter da = new SQLiteDataAdapter(command);
                    da.Fill(dt);
                    command.Dispose();
                    ret = dt;
                }
                connection.Close();
                connection.Dispose();
            }

            return ret;
        }
        /// <summary>
        /// convert GUID into proper sqlite notation for the id fields.
        /// </summary>
        /// <returns></returns>
        public static string ReplaceGuids(string QueryString)
        {
            string ret = QueryString;
            List<string> theList = new List<string>();
            string pattern = @"'[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}'";

            foreach (Match item in Regex.Matches(QueryString, pattern))
            {
                theList.Add(item.Value);
            }
            foreach (string item in theList)
            {
                string s = item.Substring(1,item.Length-2);
                Guid guid = new Guid(s);
                string correctGuidAsString = "X'" + ToHexString(guid.ToByteArray()) + "'";
                ret = ret.Replace(item, correctGuidAsString);
            }
            return ret;
        }
        private static string ToHexString(byte[] bytes)
        {
            // Two lowercase hex digits per byte, so the 16 GUID bytes give 32 characters.
            var builder = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
                builder.AppendFormat("{0:x2}", b);
            return builder.ToString();
        }
        /// <summary>
        /// Remove comments from the string.
        /// Returned string is good to run.
        /// </summary>
        /// <param name="QueryString"></param>
        /// <returns></returns>
        private static string RemoveCommentsFromQueryString(string QueryString)
        {
            string ret = "";
            string[] lines = Regex.Split(QueryString, "\r\n|\r|\n");
            foreach (string line in lines)
            {
                bool IsOkToAdd = true;
                if (line.Length >= 2)
                {
                    //comment check.
                    if (line.Substring(0, 2) == "--")
                    {
                        IsOkToAdd = false;
                    }
                }
                if (IsOkToAdd)
                {
                    ret = ret == "" ? line : ret + System.Environment.NewLine + line;
                }
            }

            return ret;
        }
    }
}
