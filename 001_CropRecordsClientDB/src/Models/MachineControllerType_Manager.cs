/*
 * Reads machine controller types from the local SQLite database and derives file names and polygon
 * limits from them. MachineControllerTypes is the loader that both lookup-by-name methods call;
 * they filter its non-obsolete result in memory and take the first exact match.
 * GetPrescriptionFileName and GetMachineControllerMaxPolygonsInt work only on the object passed in
 * and never touch the database.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System;
using CropRecordsCore;
using System.Linq;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models.MachineControllerType;

namespace CropRecordsClientDB.Models
{
    public static class MachineControllerType_Manager
    {

        /// <summary>
        /// Works in two passes. The query only collects ids, and each MachineControllerType is
        /// built from its id after the connection has been closed. Deleted rows are always left
        /// out; obsolete rows are left out only when includeObsolete is false.
        /// </summary>
        public static List<MachineControllerType> MachineControllerTypes(DBInfo dbinfo, bool includeObsolete)
        {
            // Create List to return as a result
            List<MachineControllerType> returnList = new List<MachineControllerType>();

            // Create a list of ids
            List<Guid> ids = new List<Guid>();

            // Any exception in either pass ends the work and the method returns the list built so
            // far. An id that is not a valid Guid is one such case. If the failure comes during
            // the query, the list returned is empty.
            try
            {
                // Build the query
                string sql = "";
                if (!includeObsolete)
                {
                    sql = "SELECT * FROM machinecontrollertypes WHERE ((deleted=0) and obsolete=0);";
                }
                else
                {
                    sql = "SELECT * FROM machinecontrollertypes WHERE ((deleted=0));";
                }

                // Open the connection
                using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid thisID = new Guid(dr["machinecontrollertypeid"].ToString());
                                        ids.Add(thisID);
                                    }
                                }
                            }
                        }
                    }
                    con.Close();
                }

                // Loop through the ids
                foreach (Guid id in ids)
                {
                    // Results keep the order in which SQLite returned the rows, since the query
                    // has no ORDER BY.
                    returnList.Add(new MachineControllerType(dbinfo, id));
                }
            }
            catch (Exception)
            {
            }
            return returnList;
        }

        /// <summary>
        /// Placeholders are replaced case-insensitively, so "{crop}" works like "{Crop}", and a
        /// null template gives "". For example, template "{FieldName}-{Crop}-{Apr_Oct}" with
        /// fieldAbbrev "N12", Crop "Wheat" and season "Fall" becomes "N12-Wheat-Oct". Any other
        /// braces stay in the name as written.
        /// </summary>
        public static string GetPrescriptionFileName(this MachineControllerType machineControllerType,string NDF, string fieldAbbrev, string Crop, DateTime exportTime, string season, int cropYear)
        {
            string fileName = "";
            string template = machineControllerType.PrescriptionTemplate;
            if (template != null)
            {
                // Normal Standard Options
                string good = template.Replace("{NDF}", NDF, StringComparison.OrdinalIgnoreCase)
                                      .Replace("{FieldName}", fieldAbbrev, StringComparison.OrdinalIgnoreCase)
                                      .Replace("{Crop}", Crop, StringComparison.OrdinalIgnoreCase)
                                      .Replace("{YYYY}", exportTime.Year.ToString(), StringComparison.OrdinalIgnoreCase)
                                      .Replace("{MMM}", $"{exportTime:MMM}", StringComparison.OrdinalIgnoreCase)
                                      .Replace("{MMMM}", $"{exportTime:MMMM}", StringComparison.OrdinalIgnoreCase);

                // Special
                // Apr- for Spring and Oct- for Fall
                string Apr_Oct = season == "Fall" ? "Oct" : "Apr";
                // season must equal "Fall" exactly, including case; "fall", "Spring" or null all
                // give "Apr". {MMM} and {MMMM} use the current culture's month names. Replacing
                // {MMM} first leaves {MMMM} intact, because the closing brace keeps "{MMM}" from
                // matching inside it.
                return good.Replace("{Apr_Oct}", Apr_Oct, StringComparison.OrdinalIgnoreCase)
                      .Replace("{CropYear}", cropYear.ToString(), StringComparison.OrdinalIgnoreCase);
            }
            return fileName;
        }

        /// <summary>
        /// Compares ControllerDescription with MachineControllerName using case-sensitive ==, over
        /// non-obsolete types only. It returns the first match's Polygons text, or "" when nothing
        /// matches. The whole table is loaded on every call.
        /// </summary>
        public static string GetNumberOfPolygonsFromControllerDescription(DBInfo dbinfo, string ControllerDescription)
        {
            // Create a string to return
            string returnString = "";

            // Get all the MachineControllerTypes
            List<MachineControllerType> mcts = MachineControllerTypes(dbinfo, false).Where(t => t.MachineControllerName == ControllerDescription).ToList();
            if (mcts != null && mcts.Count > 0)
            {
                // Get the polygon count
                returnString = mcts[0].Polygons;
            }

            // return it
            return returnString;
        }

        /// <summary>
        /// Same lookup as GetNumberOfPolygonsFromControllerDescription, but it returns the matching
        /// MachineControllerType itself, or null when no non-obsolete type has that exact name.
        /// </summary>
        public static MachineControllerType GetMachineControllerTypeByName(DBInfo dbinfo, string machineControllerName)
        {
            // Create a MachineControllerType to return
            MachineControllerType mct = null;

            // Get all the MachineControllerTypes
            List<MachineControllerType> mcts = MachineControllerTypes(dbinfo, false).Where(t => t.MachineControllerName == machineControllerName).ToList();
            if (mcts != null && mcts.Count > 0)
            {
                // If several types share the name, the first in query order wins.
                mct = mcts[0];
            }

            // return it
            return mct;
        }

        /// <summary>
        /// Returns -1 for blank, "N/A" in any case, or unparseable text. Trailing '+' signs are
        /// trimmed before parsing, so "1,000+" gives 1000 and "250" gives 250. AllowThousands alone
        /// permits no whitespace, sign or decimal point, so " 250", "-5" and "1.5" all give -1.
        /// </summary>
        public static int GetMachineControllerMaxPolygonsInt(IMachineControllerTypeProperties controller)
        {
            if (string.IsNullOrWhiteSpace(controller.Polygons) || controller.Polygons.Equals("N/A", StringComparison.OrdinalIgnoreCase))
            {
                return -1;
            }

            if (int.TryParse(controller.Polygons.TrimEnd('+'),
                       System.Globalization.NumberStyles.AllowThousands,
                       System.Globalization.CultureInfo.InvariantCulture,
                       out int result))
            {
                return result;
            }
            return -1;
        }
    }
}
