/*
 * Lists the air drill templates that are not soft-deleted, and cleans up the comma-separated
 * number lists entered for drill widths and row spacings. AirDrillTemplates reads only the row IDs
 * in one query and closes that connection. It then builds an AirDrillTemplate for each ID, keeping
 * the manufacturer order the query returned. Both Get...String methods follow the same steps:
 * split on commas, keep the parts that parse, drop exact repeats, sort, and join. The Validate
 * methods accept a blank string outright and otherwise defer to InputValidationHelper.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace CropRecordsClientDB
{
    public static class AirDrillTemplate_Manager
    {
        /// <summary>
        /// With includeObsolete false the filter adds obsolete=0; deleted rows are left out either
        /// way. Nothing here catches exceptions, so a failing query or Guid cast reaches the
        /// caller.
        /// </summary>
        public static List<AirDrillTemplate> AirDrillTemplates(DBInfo dbinfo, bool includeObsolete) 
        {
            var retVal = new List<AirDrillTemplate>();

            // IDs are collected first so that each AirDrillTemplate is built only after this
            // connection has been closed.
            var RowIDs = new List<Guid>();
            string sql = "";
            if (!includeObsolete)
            {
                sql = "SELECT * FROM airdrilltemplates WHERE (deleted = 0) and obsolete=0 ORDER BY manufacturer";
            }
            else
            {
                sql = "SELECT * FROM airdrilltemplates WHERE (deleted = 0) ORDER BY manufacturer";
            }

            using (var conn = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                using (var command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                {
                    using (DataTable dTable = new DataTable())
                    {
                        using (var adapter = new SRSQLiteDataAdapter(command))
                        {
                            adapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0)
                            {
                                foreach (DataRow cRow in dTable.Rows)
                                {
                                    // This is a direct cast, so the column must come back as a
                                    // Guid value; any other type throws InvalidCastException.
                                    var airdrilltemplateID = (Guid)cRow["airdrilltemplateid"]; 
                                    RowIDs.Add(airdrilltemplateID);
                                }
                            }
                        }
                    }

                }

                conn.Close();
            }

            //Now that we've read the data, close out the datatable and create the objects
            foreach (var RowID in RowIDs)
            {
                // One object is added per ID, in query order, so the list stays sorted by
                // manufacturer.
                retVal.Add(new AirDrillTemplate(dbinfo, RowID));
            }
            return retVal;
        }
        public static bool ValidateDrillWidths(string drillWidthsString)
        {
            if (drillWidthsString == "") return true; //Allow blank
            return !InputValidationHelper.IsListOfNumbers(drillWidthsString);

        }


        /// <summary>
        /// Splits the text on commas, keeps only the parts that parse as numbers, drops exact
        /// duplicates, sorts ascending and joins the values back with commas. For example, "10,
        /// 5,abc,10,7.25" gives "5,7.25,10". Parsing uses the invariant culture.
        /// </summary>
        public static string GetNewDrillWidthString(string drillWidthsString)
        {
            List<double> drillWidthList = new List<double>();
            double d;
            // A null argument passes this test; Split then throws, and the catch below turns that
            // into an empty result.
            if (drillWidthsString != "")
            {
                try
                {
                    foreach (string widthString in drillWidthsString.Split(','))
                    {
                        d = 0;
                        // The commas were already used for splitting, so AllowThousands never sees
                        // one here. Float allows surrounding white space and exponents, so " 5"
                        // parses as 5 and "1e1" parses as 10.
                        if (double.TryParse(widthString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
                        {
                            // Doubles are compared exactly, so "5" and "5.0" count as one value.
                            if (!drillWidthList.Contains(d))
                            {
                                drillWidthList.Add(d);
                            }
                        }
                    }
                }
                catch
                {
                    return "";
                }
            }

            if (drillWidthList.Count == 0)
                return "";
            drillWidthList.Sort();
            List<string> drillWidthStrings = new List<string>();
            foreach (var dw in drillWidthList)
            {
                // Values are written with at most three decimals: 2.5 gives "2.5" and 1.23456
                // gives "1.235".
                drillWidthStrings.Add(dw.ToString("0.###", CultureInfo.InvariantCulture));
            }

            var retVal = "";
            // Count is at least one at this point, because an empty list has already returned.
            if (drillWidthStrings.Count > 0)
            {
                retVal = String.Join(",", drillWidthStrings.ToArray());
            }
            return retVal;
        }

        public static bool ValidateRowSpacings(string rowSpacingsString)
        {
            if (rowSpacingsString == "") return true; //Allow blank
            return !InputValidationHelper.IsListOfNumbers(rowSpacingsString);

        }


        /// <summary>
        /// Follows the same steps as GetNewDrillWidthString, applied to row spacings. For example,
        /// "30,22.5,x,30" gives "22.5,30", and input with no part that parses gives an empty
        /// string. A null argument is caught and also gives an empty string.
        /// </summary>
        public static string GetNewRowSpacingsString(string rowSpacingsString)
        {
            List<double> rowSpacingsList = new List<double>();
            double d;
            if (rowSpacingsString != "")
            {
                try
                {
                    foreach (string widthString in rowSpacingsString.Split(','))
                    {
                        d = 0;
                        if (double.TryParse(widthString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
                        {
                            if (!rowSpacingsList.Contains(d))
                            {
                                rowSpacingsList.Add(d);
                            }
                        }
                    }
                }
                catch
                {
                    return "";
                }
            }

            if (rowSpacingsList.Count == 0)
                return "";
            rowSpacingsList.Sort();
            List<string> rowSpacingsStringsList = new List<string>();
            foreach (var dw in rowSpacingsList)
            {
                rowSpacingsStringsList.Add(dw.ToString("0.###", CultureInfo.InvariantCulture));
            }

            var retVal = "";
            if (rowSpacingsStringsList.Count > 0)
            {
                retVal = String.Join(",", rowSpacingsStringsList.ToArray());
            }
            return retVal;
        }




    }
}
