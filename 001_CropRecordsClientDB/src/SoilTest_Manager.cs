/*
 * Resolves a raw soil-test sample name to its stored sample-name record, field and farm, and
 * builds per-field nutrient statistics from stored soil tests. FindMatchingSampleName cleans the
 * name, then calls GetSampleName up to twice, which in turn calls GetFarmID while still holding
 * the same lock. The two aggregation queries read only top-soil-depth rows and take nutrient
 * values both from plain numeric columns and from JSON columns holding name/value pairs. Each
 * query's rows are folded into a dictionary by a private AddOrUpdate helper that keeps a count,
 * minimum and maximum per key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using System.Data.SQLite;
using System.Linq;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    public class SoilTest_Manager
    {

        /// <summary>
        /// Example: input ` "AB 12-A" ` is trimmed, loses its quotes and its trailing "-A", giving
        /// `AB 12`; that is kept for the second search, and `AB12` is searched first.
        /// </summary>
        public static SampleNameMatch FindMatchingSampleName(DBInfo dbinfo, string SoilTestSampleNameRaw)
        {
            //Perform any sample name clean-up here prior to the DB call

            SoilTestSampleNameRaw = SoilTestSampleNameRaw.Trim();
            // clean quotes
            SoilTestSampleNameRaw = SoilTestSampleNameRaw.Replace("\"", "");
            // Clean '-A' from the sample name if it exists
            if (SoilTestSampleNameRaw.EndsWith("-A"))
            {
                SoilTestSampleNameRaw = SoilTestSampleNameRaw.Substring(0, SoilTestSampleNameRaw.Length - "-A".Length);
            }
            // save for non-stripped search
            var rawsample = SoilTestSampleNameRaw;

            // search for exact match first - no stripping
            SoilTestSampleNameRaw = SoilTestSampleNameRaw.Replace(" ", ""); //strp all " "

            var match = GetSampleName(dbinfo, SoilTestSampleNameRaw);
            // A retry with spaces kept only happens on NotFound, so a DuplicateSampleName result
            // from the space-stripped search is returned as it stands.
            if (match.result != SampleNameSearchStatus.Found)
            {
                if (match.result == SampleNameSearchStatus.NotFound)
                {
                    //if not found, try un-stripped
                    match = GetSampleName(dbinfo, rawsample);
                }

                // A match whose name is still empty is given the space-stripped name, so callers
                // can see which name was searched.
                if (string.Compare(match.SoilTestSampleNameRaw, "") == 0)
                    match.SoilTestSampleNameRaw = SoilTestSampleNameRaw;
            }

            return match;
        }

        public static SampleNameMatch GetSampleName(DBInfo dbinfo, string SoilTestSampleNameRaw)
        {
            var match = new SampleNameMatch();
            // Every query in this class that locks does so on the same type object, which
            // serializes those database calls; GetFarmID locks it again on the same thread, which
            // C# allows.
            lock (typeof(DatabaseLocker)) {
                // The join drops sample names whose field is deleted, and the filters skip deleted
                // or obsolete sample names.
                string sql = "SELECT soiltestsamplenames.* " +
                    "FROM soiltestsamplenames inner join fields on soiltestsamplenames.fieldid == fields.fieldid " +
                    "WHERE ((soiltestsamplenames.samplename=@samplename) and (soiltestsamplenames.deleted = 0) and (soiltestsamplenames.obsolete=0) and (fields.deleted=0));";
                using (var conn = new SQLiteConnection(dbinfo.ConnectionString)) {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(sql, conn)) {
                        cmd.Parameters.AddWithValue("@samplename", SoilTestSampleNameRaw);

                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd)) {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt == null) {
                                match.result = SampleNameSearchStatus.NotFound;
                            } else {
                                if (dt.Rows.Count == 0) {
                                    match.result = SampleNameSearchStatus.NotFound;
                                } else if (dt.Rows.Count > 0) //Found one entry
                                {
                                    // When several rows match, the fields are still filled from
                                    // the first row before the result is changed to
                                    // DuplicateSampleName below.
                                    match.result = SampleNameSearchStatus.Found;

                                    match.SoilTestFieldAreaID = (Guid)dt.Rows[0]["soiltestfieldareaid"];
                                    match.SoilTestSampleNameID = (Guid)dt.Rows[0]["soiltestsamplenameid"];
                                    match.FieldID = (Guid)dt.Rows[0]["fieldid"];
                                    match.SoilTestSampleNameRaw = SoilTestSampleNameRaw;
                                    match.SamplingMethod = dt.Rows[0]["samplingmethod"].ToString();
                                    // GetFarmID opens its own connection while this one is still
                                    // open.
                                    match.FarmID = GetFarmID(dbinfo, match.FieldID);

                                    if (dt.Rows.Count > 1) {
                                        match.result = SampleNameSearchStatus.DuplicateSampleName; //Found too many
                                    }
                                }
                            }
                        }
                    }

                    conn.Close();
                }
            }

            return match;
        }

        /// <summary>
        /// Returns the farm of the field's most recent planting, because rows are sorted by crop
        /// year descending and only the first row is read; returns Guid.Empty when the field has no
        /// planting or that row's farm is null.
        /// </summary>
        private static Guid GetFarmID(DBInfo dbinfo, Guid fieldID)
        {
            var farmid = Guid.Empty;

            lock (typeof(DatabaseLocker))
            {
                var sql = "SELECT farmid FROM cropplantings WHERE fieldid=@fieldid ORDER BY cropyear DESC;";

                using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldid", fieldID);

                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd))
                        {
                            var dt = new DataTable();
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0 && !dt.Rows[0].IsNull("farmid"))
                            {
                                farmid = (Guid)dt.Rows[0]["farmid"];
                            }
                        }
                    }

                    conn.Close();
                }
            }

            return farmid;
        }

        /// <summary>
        /// The out list is always created, so callers get an empty list rather than null when the
        /// query fails or finds nothing; the return value reports only whether the query ran.
        /// </summary>
        public static bool TryGetSoilTestsForSampleNameID(DBInfo dbinfo, Guid soilTestSampleNameID, out List<SoilTest> soilTests)
        {
            bool success;

            // No deleted filter is applied here, so every soil test row for the sample name is
            // loaded.
            var sql = "SELECT * FROM soiltests WHERE soiltestsamplenameid=@soiltestsamplenameid";
            var parameterValues = new List<(string, object)> { ("@soiltestsamplenameid", soilTestSampleNameID) };

            soilTests = new List<SoilTest>();

            if ((success = SQLiteHelper.TryQuery(dbinfo, sql, parameterValues, out var dt)))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Each row becomes its own SoilTest bound to the same database info and filled
                    // by LoadFromDataRow.
                    var soilTest = new SoilTest(dbinfo);

                    soilTest.LoadFromDataRow(row);

                    soilTests.Add(soilTest);
                }

                dt.Dispose();
            }

            return success;
        }

        /// <summary>
        /// Groups values by field, field area, nutrient name and report year, so one field yields a
        /// separate entry for each area and year in which it was tested.
        /// </summary>
        public static Dictionary<SoilTestNutrientHistoryKey, SoilTestNutrientHistoryValue> GetSoilTestNutrientHistory(DBInfo dbinfo, Guid fieldID)
        {
            // The left join keeps tests that have no field area; their area becomes an empty
            // string when read below.
            var sql = @"SELECT fld.fieldname, fa.fieldarea, s.* FROM fields as fld
INNER JOIN soiltests as s
    ON s.fieldid = fld.fieldid
LEFT JOIN soiltestfieldareas as fa
    ON fa.soiltestfieldareaid = s.soiltestfieldareaid
WHERE fld.fieldid=@fieldid
    AND fld.deleted = 0 AND fld.testfield = 0
    AND s.deleted = 0
ORDER BY fa.fieldarea, s.reportdate DESC";

            var results = new Dictionary<SoilTestNutrientHistoryKey, SoilTestNutrientHistoryValue>();

            var parameterValues = new List<(string, object)> { ("@fieldid", fieldID) };

            if (SQLiteHelper.TryQuery(dbinfo, sql, parameterValues, out var dt))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Rows from other sample depths are skipped entirely, so only top-soil values
                    // reach the statistics.
                    if (SoilTestHelper.IsTopSoilSampleDepth(row["sampledepth"].ToString()))
                    {
                        var fieldName = row["fieldname"].ToString();
                        var fieldArea = row["fieldarea"].ToString();
                        var reportDate = (long)row["reportdate"];

                        foreach (DataColumn column in dt.Columns)
                        {
                            // Columns ending in "_json" are parsed as a dictionary, and each entry
                            // whose value is a positive decimal is recorded under the entry's key
                            // rather than the column name.
                            if (column.ColumnName.EndsWith("_json", StringComparison.OrdinalIgnoreCase))
                            {
                                var jsonDictionary = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(row[column.ColumnName].ToString());

                                if (jsonDictionary != null)
                                {
                                    foreach (var cmd in jsonDictionary.Keys)
                                    {
                                        var cmdValue = jsonDictionary[cmd].ToString();
                                        if (ConvertNumbers.IsPositiveDecimal(cmdValue))
                                        {
                                            AddOrUpdateSoilTestNutrientHistoryResult(results, fieldID, fieldName, fieldArea, reportDate, cmd, decimal.Parse(cmdValue));
                                        }
                                    }
                                }
                            }
                            else if (ConvertNumbers.IsPositiveDecimal(row[column.ColumnName].ToString()) && column.ColumnName != "reportdate")
                            {
                                AddOrUpdateSoilTestNutrientHistoryResult(results, fieldID, fieldName, fieldArea, reportDate, column.ColumnName, decimal.Parse(row[column.ColumnName].ToString()));
                            }
                        }
                    }
                }

                dt.Dispose();
            }

            return results;
        }

        private static void AddOrUpdateSoilTestNutrientHistoryResult(Dictionary<SoilTestNutrientHistoryKey, SoilTestNutrientHistoryValue> results, Guid fieldID, string fieldName, string fieldArea, long reportDate, string columnName, decimal columnValue)
        {
            // The stored report date is read as DateTime ticks in UTC, and only its year is used
            // in the key.
            var date = new DateTime(reportDate, DateTimeKind.Utc);
            var year = date.Year;

            // Example: two tests on the same area in the same year with values 6.1 and 6.5 for one
            // column end up as a single entry with Count 2, minimum 6.1 and maximum 6.5.
            var key = new SoilTestNutrientHistoryKey { FieldID = fieldID, FieldName = fieldName, FieldArea = fieldArea, ColumnName = columnName, Year = year };
            if (!results.ContainsKey(key))
            {
                var value = new SoilTestNutrientHistoryValue { Count = 1, ColumnMinimum = columnValue, ColumnMaximum = columnValue };
                results.Add(key, value);
            }
            else
            {
                var value = results[key];
                if (columnValue < value.ColumnMinimum)
                {
                    value.ColumnMinimum = columnValue;
                }

                if (columnValue > value.ColumnMaximum)
                {
                    value.ColumnMaximum = columnValue;
                }

                value.Count++;

                // The updated value is written back to the dictionary, so the change is stored
                // even if the value type is copied on read.
                results[key] = value;
            }
        }
        
        /// <summary>
        /// Covers every field whose farm setting is active and not deleted, keyed by field and
        /// nutrient only; each entry holds statistics for that field's most recent tested year.
        /// </summary>
        public static Dictionary<SoilTestSummaryKey, SoilTestSummaryValue> GetSoilTestSummary(DBInfo dbinfo, Guid farmID)
        {
            var sql = @"SELECT fld.fieldid, fld.fieldname, s.* FROM farms as f
INNER JOIN farmfieldsettings as fs
    ON f.farmid = fs.farmid
INNER JOIN fields as fld
    ON fld.fieldid = fs.fieldid
INNER JOIN soiltests as s
    ON s.fieldid = fld.fieldid
WHERE f.farmid=@farmid
    AND fs.deleted = 0 AND fs.active = 1
    AND fld.deleted = 0 AND fld.testfield = 0
    AND s.deleted = 0
ORDER BY fld.fieldname, s.reportdate DESC";

            var results = new Dictionary<SoilTestSummaryKey, SoilTestSummaryValue>();

            var parameterValues = new List<(string, object)> { ("@farmid", farmID) };

            if (SQLiteHelper.TryQuery(dbinfo, sql, parameterValues, out var dt))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Same column and JSON handling as the nutrient history, but the field id
                    // comes from each row because one farm spans many fields.
                    if (SoilTestHelper.IsTopSoilSampleDepth(row["sampledepth"].ToString()))
                    {
                        var fieldID = (Guid)row["fieldid"];
                        var fieldName = row["fieldname"].ToString();
                        var reportDate = (long)row["reportdate"];

                        foreach (DataColumn column in dt.Columns)
                        {
                            if (column.ColumnName.EndsWith("_json", StringComparison.OrdinalIgnoreCase))
                            {
                                var jsonDictionary = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(row[column.ColumnName].ToString());

                                if (jsonDictionary != null)
                                {
                                    foreach (var cmd in jsonDictionary.Keys)
                                    {
                                        var cmdValue = jsonDictionary[cmd].ToString();
                                        if (ConvertNumbers.IsPositiveDecimal(cmdValue))
                                        {
                                            AddOrUpdateSoilTestSummaryResult(results, fieldID, fieldName, reportDate, cmd, decimal.Parse(cmdValue));
                                        }
                                    }
                                }
                            }
                            else if (ConvertNumbers.IsPositiveDecimal(row[column.ColumnName].ToString()) && column.ColumnName != "reportdate")
                            {
                                AddOrUpdateSoilTestSummaryResult(results, fieldID, fieldName, reportDate, column.ColumnName, decimal.Parse(row[column.ColumnName].ToString()));
                            }
                        }
                    }
                }

                dt.Dispose();
            }

            return results;
        }

        /// <summary>
        /// The first value seen for a key fixes its year; later values count only if they fall in
        /// that same year.
        /// </summary>
        private static void AddOrUpdateSoilTestSummaryResult(Dictionary<SoilTestSummaryKey, SoilTestSummaryValue> results, Guid fieldID, string fieldName, long reportDate, string columnName, decimal columnValue)
        {
            var date = new DateTime(reportDate, DateTimeKind.Utc);
            var year = date.Year;

            var key = new SoilTestSummaryKey {FieldID = fieldID, FieldName = fieldName, ColumnName = columnName};
            if (!results.ContainsKey(key))
            {
                var value = new SoilTestSummaryValue { Year = year, Count = 1, ColumnMinimum = columnValue, ColumnMaximum = columnValue};
                results.Add(key, value);
            }
            else if (results[key].Year == year)
            {
                var value = results[key];
                if (columnValue < value.ColumnMinimum)
                {
                    value.ColumnMinimum = columnValue;
                }

                if (columnValue > value.ColumnMaximum)
                {
                    value.ColumnMaximum = columnValue;
                }

                value.Count++;

                // Written back for the same reason as in the nutrient history helper.
                results[key] = value;
            }
        }
    }
}
