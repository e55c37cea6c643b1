/*
 * Provides static queries over the inoculants table and helpers for the standard-rates text. The
 * list and name lookups hold the DatabaseLocker lock only while they read IDs. They then build
 * each Inoculant outside the lock, and each one loads its own row on a new connection.
 * Soft-deleted rows are never returned.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Carries the ID of the inoculant that an event refers to.
    /// </summary>
    public class Inoculant_EventArgs : CR_EventArgs
    {
        public System.Guid InoculantID = System.Guid.Empty;
    }

    public static class Inoculant_Manager
    {

        /// <summary>
        /// Returns non-deleted inoculants ordered by name without regard to case. Each entry costs
        /// one further query, because the Inoculant constructor loads its row.
        /// </summary>
        public static List<Inoculant> Inoculants(CropRecordsClientDB.DBInfo dbinfo)
        {
            List<Inoculant> returnValue = new List<Inoculant>();

            string sql = "SELECT * FROM inoculants WHERE deleted = 0 ORDER BY inoculantname COLLATE NOCASE";
            List<System.Guid> theIDs = new List<System.Guid>();
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        using (DataTable dataTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd))
                            {
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dataTable.Rows)
                                    {
                                        // IDs are read as text and parsed. A value that is not a
                                        // GUID makes the Guid constructor throw, and that
                                        // exception reaches the caller.
                                        System.Guid therow = new System.Guid(row["inoculantid"].ToString());
                                        theIDs.Add(therow);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }
            } //lock

            // Rows are loaded after the lock is released; the Inoculant constructor opens its own
            // connection without taking the lock.
            foreach (System.Guid id in theIDs)
            {
                Inoculant dr = new Inoculant(dbinfo, id);
                returnValue.Add(dr);
            } // foreach id

            return returnValue;
        }

        public static bool ValidateStandardRates(string standardRatesString)
        {
            // Empty input returns true before the helper is consulted.
            if (standardRatesString == "")
            {
                return true;
            }
            return InputValidationHelper.IsListOfNumbers(standardRatesString) == false;
        }

        /// <summary>
        /// Splits on commas, keeps each piece that parses as an invariant-culture number, drops
        /// exact repeats, sorts ascending and prints each value with at most three decimals.
        /// Example: "10, 2.5,abc,10" yields 10 and 2.5, skips abc, drops the second 10, and returns
        /// "2.5,10". Empty input, or input with nothing parsable, returns "".
        /// </summary>
        public static string GetStandardRatesString(string standardRatesString)
        {
            List<double> doubles = new List<double>();
            if (standardRatesString != "")
            {
                try
                {
                    // The split happens before parsing, so AllowThousands never sees a thousands
                    // separator: "1,000" becomes 1 and 0 and yields "0,1".
                    string[] split = standardRatesString.Split(',');
                    foreach (string s in split)
                    {
                        double t = 0;
                        if (double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out t) == true)
                        {
                            if (!doubles.Contains(t)) 
                            {
                                doubles.Add(t);
                            }
                                
                        } // if t
                    } // foreach s
                } catch {
                    // A null argument passes the != "" test and makes Split throw; this catch
                    // turns that into "".
                    return "";
                }
            }
            if (doubles.Count == 0)
            {
                return "";
            }
            doubles.Sort();

            List<string> strings = new List<string>();
            foreach (double d in doubles)
            {
                // "0.###" rounds to three decimals and drops trailing zeros: 2.3456 gives "2.346"
                // and 4.0 gives "4".
                strings.Add(d.ToString("0.###", CultureInfo.InvariantCulture));
            }
            string returnValue = "";
            if (strings.Count > 0)
            {
                returnValue = string.Join(",", strings.ToArray());
            }
            return returnValue;

        } // end GetStandardRatesString

        /// <summary>
        /// Looks for an exact name match among non-deleted rows; when several match, the first row
        /// SQLite returns is used. Returns null when nothing matches, otherwise an Inoculant loaded
        /// by its ID.
        /// </summary>
        public static Inoculant? GetInoculantByName(CropRecordsClientDB.DBInfo dbinfo, string inoculantName)
        {
            System.Guid gid = System.Guid.Empty;
            Inoculant? InoculantToReturn = null;

            string sql = "SELECT * FROM inoculants WHERE deleted = 0 AND inoculantname=@inoculantname";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("inoculantname", inoculantName);
                        using (DataTable dataTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd))
                            {
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    DataRow row = dataTable.Rows[0];
                                    gid = new System.Guid(row["inoculantid"].ToString());

                                }
                            }
                        }
                    }
                    cn.Close();
                }
            } //lock
            if (gid != System.Guid.Empty)
            {
                InoculantToReturn = new Inoculant(dbinfo, gid);
            }
            return InoculantToReturn;

        }
    }

}
