/*
 * Manages variable rate prescriptions stored in a SQLite database. It links top-soil tests to a
 * prescription and reads their N years, attaches map and legend images, and copies yield, layer
 * and field default data into or out of the prescription's JSON payload. Each query method opens
 * its own connection from the prescription's DBInfo, fills a DataTable through SRSQLiteDataAdapter
 * with the prescription's TimingLogger, and skips rows marked deleted. Payload edits follow one
 * chain: ToData, changes on the V1 data class, SetPrescriptionData to write the JSON back, then
 * Save. Payloads in any other format are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds no fields, so each method works only on the objects passed to it and the database they
    /// point to.
    /// </summary>
    [SRDISingleton]
    public class VariableRatePrescription_Manager
    {
        /// <summary>
        /// Returns the prescription's existing top-soil test for the field area if one is stored.
        /// Otherwise it creates, saves and returns a new one, stamped with the current UTC time as
        /// both report and import date, so repeated calls for the same area reuse one record.
        /// </summary>
        public SoilTest AddVariableRateSoilTest(VariableRatePrescription variableRatePrescription, Field field, Guid SoilTestFieldAreaID, Guid SoilTestSampleNameID, string SoilTestSampleNameRaw, string UseForNYear)
        {
            SoilTest soilTestRetVal = null;

            bool foundSoilTest = false;

            // First find out if we already have a soil test.
            // For VRMR we are always doing a top two inch soil test.
            SoilTest existingSoilTest = SoilTestForFieldArea(variableRatePrescription, SoilTestFieldAreaID);
            // A test that was found but does not exist in the database counts as missing, so a new
            // one is created in its place.
            if (existingSoilTest != null && existingSoilTest.ExistsInDatabase)
            {
                soilTestRetVal = existingSoilTest;
                foundSoilTest = true;
            }

            if (!foundSoilTest)
            {
                // We didn't find an existing soil test. Therefore we will create a new one.
                // For VRMR we are always doing a top two inch soil test. So we don't need to look for one.
                DateTime now = DateTime.UtcNow;

                // The new test takes the most recent texture known for this field area, since no
                // lab values are set on it here.
                var texture = FieldManager.GetMostRecentTextureForFieldArea(field, SoilTestFieldAreaID);

                SoilTest newSoilTest = new SoilTest(variableRatePrescription.DBInfo)
                {
                    SoilTestFieldAreaID = SoilTestFieldAreaID,
                    SoilTestSampleNameID = SoilTestSampleNameID,
                    SoilTestSampleNameRaw = SoilTestSampleNameRaw,
                    FieldID = field.FieldID,
                    ReportDate = now,
                    ImportType = "VRMR",
                    ImportDate = now,
                    UseForNYear = UseForNYear,
                    VariableRatePrescriptionID = variableRatePrescription.VariableRatePrescriptionID,
                    Texture = texture
                };
                // Saved before it is returned, so callers get a record that already exists in the
                // database.
                newSoilTest.Save();
                soilTestRetVal = newSoilTest;
            }
            return soilTestRetVal;
        }

        /// <summary>
        /// Returns exactly three entries: the highest distinct N years up to MaxNYear from
        /// non-deleted top-soil tests on the prescription's field, in the query's descending order,
        /// with unfilled slots left at 0. For example, top-soil rows with N years 8, 8, 6, 5, 3 and
        /// MaxNYear 9 give [8, 6, 5], and a single row with N year 4 gives [4, 0, 0].
        /// </summary>
        public static List<int> GetMostRecentThreeNYears(VariableRatePrescription variableRatePrescription, int MaxNYear)
        {
            var retVal = new List<int>();

            // Fill the list with zeros first.
            for (int i = 0; i < 3; i++)
            {
                retVal.Add(0);
            }

            // Filters on the field, not the prescription, so every soil test on the field counts,
            // whatever prescription it belongs to.
            string sqlStmnt = "SELECT soiltests.usefornyear, sampledepth FROM soiltests";
            sqlStmnt += " WHERE soiltests.fieldid=@fieldid and soiltests.usefornyear<=@maxnyear";
            sqlStmnt += " AND soiltests.deleted=0";
            sqlStmnt += " ORDER BY soiltests.usefornyear desc;";

            using (SQLiteConnection cn = new SQLiteConnection(variableRatePrescription.DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlStmnt, cn))
                {
                    cmd.Parameters.AddWithValue("@maxnyear", MaxNYear);
                    cmd.Parameters.AddWithValue("@fieldid", variableRatePrescription.FieldID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, variableRatePrescription.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null)
                            {
                                int index = 0;
                                // Holds the last N year written, and the -1 start lets the first
                                // parsed value be written. A repeat is detected only against this
                                // previous value, so the descending ORDER BY is what keeps equal
                                // years next to each other.
                                int lastNYear = -1;
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    // Only do those rows that are top soil sample depths.
                                    string sampleDepth = dr["sampledepth"].ToString();
                                    if (SoilTestHelper.IsTopSoilSampleDepth(sampleDepth))
                                    {
                                        string nYearStr = dr["usefornyear"].ToString();
                                        int nYearInt = 0;
                                        // Rows whose N year is not an integer are skipped and take
                                        // no slot.
                                        if (int.TryParse(nYearStr, out nYearInt))
                                        {
                                            if (nYearInt != lastNYear)
                                            {
                                                retVal[index] = nYearInt;
                                                index++;
                                                lastNYear = nYearInt;
                                            }
                                        }
                                        // Stops once the third slot is filled, so index never goes
                                        // past the three-entry list.
                                        if (index > 2)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns the largest integer N year among this prescription's non-deleted soil tests, at
        /// any sample depth. It returns 0 when there are none, none parse, or all are negative,
        /// because 0 is the starting maximum. For example, values 6, "x" and 9 give 9.
        /// </summary>
        public int GetMaxNYear(VariableRatePrescription variableRatePrescription)
        {
            int retVal = 0;

            string sqlStmnt = "SELECT usefornyear FROM soiltests WHERE soiltests.variablerateprescriptionid=@variablerateprescriptionid AND soiltests.deleted=0 ";

            using (SQLiteConnection cn = new SQLiteConnection(variableRatePrescription.DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlStmnt, cn))
                {
                    cmd.Parameters.AddWithValue("@variablerateprescriptionid", variableRatePrescription.VariableRatePrescriptionID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, variableRatePrescription.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    string nYearStr = dr["usefornyear"].ToString();
                                    int nYearInt = 0;
                                    if (int.TryParse(nYearStr, out nYearInt))
                                    {
                                        if (nYearInt > retVal)
                                        {
                                            retVal = nYearInt;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns the highest N year among the main soil tests of the given field areas, each
        /// looked up as of the prescription date. An empty list, or areas with no stored main test,
        /// give 0.
        /// </summary>
        public static int GetMaxSoilTestNYear(VariableRatePrescription variableRatePrescription, List<ISoilTestFieldArea> SoilTestFieldAreas)
        {
            int maxNYear = 0;

            Field field = variableRatePrescription.Field;
            foreach (var soiltestFieldArea in SoilTestFieldAreas)
            {
                // The area's FieldArea text is passed as the area name, so the lookup goes by
                // name, not by ID.
                int nYear = GetMaxNYearForFieldArea(soiltestFieldArea.FieldArea, variableRatePrescription.PrescriptionDate, field);
                if (nYear > maxNYear)
                {
                    maxNYear = nYear;
                }
            }

            return maxNYear;
        }

        /// <summary>
        /// Only reads and saves nothing. A main test that is missing, not in the database, or has a
        /// non-integer UseForNYear yields 0.
        /// </summary>
        private static int GetMaxNYearForFieldArea(string SoilTestFieldAreaName, DateTime ReportDate, Field field)
        {
            int retVal = 0;

            // We need to look up the nyear, but we need to do no updates.
            ISoilTest mainSoilTest = FieldManager.GetMainSoilTest(field, SoilTestFieldAreaName, ReportDate);
            if (mainSoilTest != null && mainSoilTest.ExistsInDatabase)
            {
                if (!int.TryParse(mainSoilTest.UseForNYear, out retVal))
                {
                    // We couldn't convert. By default set it to zero.
                    retVal = 0;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes the prescription's CSV text to FilePath, replacing any existing file, and returns
        /// true. Any exception while building the CSV or writing the file is logged through NLog
        /// and turns into false instead of propagating.
        /// </summary>
        public static bool SaveCSVFile(VariableRatePrescription variableRatePrescription, string FilePath)
        {
            bool retVal = false;

            try
            {
                string csv = variableRatePrescription.ToCsv();
                File.WriteAllText(FilePath, csv);
                retVal = true;
            }
            catch (Exception ex)
            {
                var x = NLog.LogManager.GetCurrentClassLogger();
                x.Error(ex.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Sets the payload JSON and its format tag on the prescription but does not save, so
        /// callers must call Save afterwards. A payload of any type other than the V1 class leaves
        /// the prescription unchanged, with no error.
        /// </summary>
        public static void SetPrescriptionData(VariableRatePrescription variableRatePrescription, IVariableRatePrescription_Data PrescriptionData)
        {
            // At the time of this comment, we only have VariableRatePrescription_Data_V1 so we need to test to see if
            // the data is a V1, and then we will save it out. Later on when we add a V2 class, we will need to update
            // this code.
            if (PrescriptionData is VariableRatePrescription_Data_V1)
            {
                variableRatePrescription.PrescriptionFormat = "1.0.0.0"; // Tag for v1.
                variableRatePrescription.PrescriptionJSON = PrescriptionData.ToJson();
            }
        }

        /// <summary>
        /// Stores the bitmap as a new file reference, points the primary map at it and saves the
        /// prescription. Returns false, with nothing saved, when the file is missing or the file
        /// reference was not stored.
        /// </summary>
        public static bool SetImage(VariableRatePrescription variableRatePrescription, string bitmapFilePath)
        {
            bool retVal = false;
            if (File.Exists(bitmapFilePath))
            {
                FileReference fileReference = FileReference_Manager.CreateFromBitmap2(variableRatePrescription.DBInfo, bitmapFilePath);
                if (fileReference != null && fileReference.ExistsInDatabase)
                {
                    variableRatePrescription.MapFileReferenceID = fileReference.FileReferenceID;
                    variableRatePrescription.Save();
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same steps as SetImage, but fills the second map slot, MapFileReferenceID2, which
        /// ApplyFieldDefaults also writes with the field default's map.
        /// </summary>
        public static bool SetImage2(VariableRatePrescription variableRatePrescription, string bitmapFilePath)
        {
            bool retVal = false;
            if (File.Exists(bitmapFilePath))
            {
                FileReference fileReference = FileReference_Manager.CreateFromBitmap2(variableRatePrescription.DBInfo, bitmapFilePath);
                if (fileReference != null && fileReference.ExistsInDatabase)
                {
                    variableRatePrescription.MapFileReferenceID2 = fileReference.FileReferenceID;
                    variableRatePrescription.Save();
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same steps as SetImage, but fills LegendFileReferenceID1; no method here sets
        /// LegendFileReferenceID2.
        /// </summary>
        public static bool SetLegend1(VariableRatePrescription variableRatePrescription, string bitmapFilePath)
        {
            bool retVal = false;
            if (File.Exists(bitmapFilePath))
            {
                FileReference fileReference = FileReference_Manager.CreateFromBitmap2(variableRatePrescription.DBInfo, bitmapFilePath);
                if (fileReference != null && fileReference.ExistsInDatabase)
                {
                    variableRatePrescription.LegendFileReferenceID1 = fileReference.FileReferenceID;
                    variableRatePrescription.Save();
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns a SoilTest for each non-deleted top-soil test linked to the prescription. Other
        /// depths are dropped in code after the query, and the query has no ORDER BY, so the list
        /// comes back in whatever order the database returns.
        /// </summary>
        public static List<SoilTest> SoilTests(VariableRatePrescription variableRatePrescription)
        {
            var retVal = new List<SoilTest>();

            string sqlStmnt = "SELECT soiltestid, sampledepth";
            sqlStmnt += " FROM soiltests WHERE variablerateprescriptionid=@variablerateprescriptionid and (soiltests.deleted = 0);";

            using (SQLiteConnection cn = new SQLiteConnection(variableRatePrescription.DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlStmnt, cn))
                {
                    cmd.Parameters.AddWithValue("@variablerateprescriptionid", variableRatePrescription.VariableRatePrescriptionID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, variableRatePrescription.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null)
                            {
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    string sampleDepth = dr["sampledepth"].ToString();
                                    if (SoilTestHelper.IsTopSoilSampleDepth(sampleDepth))
                                    {
                                        // The soiltestid column is cast straight to Guid, so the
                                        // database must return it as a Guid value.
                                        Guid SoilTestID = (Guid)dr["soiltestid"];
                                        retVal.Add(new SoilTest(variableRatePrescription.DBInfo, SoilTestID));
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns the prescription's first non-deleted top-soil test for the field area, or null
        /// when there is none. If several rows match, the one chosen depends on database row order,
        /// because the query does not sort.
        /// </summary>
        public SoilTest SoilTestForFieldArea(VariableRatePrescription variableRatePrescription, Guid SoilTestFieldAreaID)
        {
            SoilTest retVal = null;

            string sqlStmnt = "SELECT *";
            sqlStmnt += " FROM soiltests WHERE (variablerateprescriptionid=@variablerateprescriptionid) AND (soiltestfieldareaid=@soiltestfieldareaid) AND (soiltests.deleted = 0);";

            using (SQLiteConnection cn = new SQLiteConnection(variableRatePrescription.DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlStmnt, cn))
                {
                    cmd.Parameters.AddWithValue("@variablerateprescriptionid", variableRatePrescription.VariableRatePrescriptionID);
                    cmd.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, variableRatePrescription.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null)
                            {
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    string sampleDepth = dr["sampledepth"].ToString();
                                    if (SoilTestHelper.IsTopSoilSampleDepth(sampleDepth))
                                    {
                                        Guid SoilTestID = (Guid)dr["soiltestid"];
                                        retVal = new SoilTest(variableRatePrescription.DBInfo);
                                        // Loading from the row already fetched fills the object
                                        // without a second query.
                                        retVal.LoadFromDataRow(dr);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// In-memory counterpart of the query overload above: returns the first test in the list
        /// that belongs to this prescription and is top soil, or null. It checks no deleted flag,
        /// so the list should already leave out deleted tests; a null list throws.
        /// </summary>
        public static ISoilTest SoilTestForFieldArea(VariableRatePrescription variableRatePrescription, List<ISoilTest> allSoilTestsForFieldArea)
        {
            var retVal = allSoilTestsForFieldArea.FirstOrDefault(t => (t.VariableRatePrescriptionID == variableRatePrescription.VariableRatePrescriptionID) && (SoilTestHelper.IsTopSoilSampleDepth(t.SampleDepth)));

            return retVal;
        }

        public static List<VariableRateMapReport> VariableRateMapReports(VariableRatePrescription variableRatePrescription)
        {
            var retVal = new List<VariableRateMapReport>();

            // Joins through the report-prescription link table, newest report date first. A pair
            // is hidden if either the link or the report is marked deleted.
            string sqlStmnt = "SELECT * FROM variableratemapreportprescriptions inner join variableratemapreports ON variableratemapreports.variableratemapreportid = variableratemapreportprescriptions.variableratemapreportid WHERE variablerateprescriptionid=@variablerateprescriptionid and (variableratemapreportprescriptions.deleted = 0) and (variableratemapreports.deleted=0) ORDER BY variableratemapreports.reportdate DESC;";

            using (SQLiteConnection cn = new SQLiteConnection(variableRatePrescription.DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlStmnt, cn))
                {
                    cmd.Parameters.AddWithValue("@variablerateprescriptionid", variableRatePrescription.VariableRatePrescriptionID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, variableRatePrescription.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    // Both joined tables have this column, and the two values are
                                    // equal because it is the join key.
                                    Guid VariableRateMapReportID = (Guid)dr["variableratemapreportid"];
                                    retVal.Add(new VariableRateMapReport(variableRatePrescription.DBInfo, VariableRateMapReportID));
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Fills the yield goals in a prescription with a variable rate yield default.
        /// </summary>
        /// <param name="variableRatePrescription"></param>
        /// <param name="variableRateYieldDefault"></param>
        public static void ApplyVariableRateYieldDefault(VariableRatePrescription variableRatePrescription, VariableRateYieldDefault variableRateYieldDefault)
        {
            // Acts only when both the prescription payload and the yield default are V1. Otherwise
            // nothing changes and nothing is saved.
            variableRatePrescription.Reload();
            var prescriptionData = variableRatePrescription.ToData();

            if (prescriptionData is VariableRatePrescription_Data_V1)
            {
                var prescriptionData_v1 = (VariableRatePrescription_Data_V1)prescriptionData;

                var yieldData = VariableRateYieldDefault_Manager.GetYieldDefaultData(variableRateYieldDefault);
                if (yieldData is VariableRateYieldDefault_Data_V1)
                {
                    var yieldDefault_v1 = (VariableRateYieldDefault_Data_V1)yieldData;

                    // Copies exactly ten yield goals by index, so both YieldGoals collections need
                    // at least ten entries or indexing throws.
                    for (int i = 0; i < 10; i++)
                    {
                        prescriptionData_v1.YieldGoals[i] = yieldDefault_v1.YieldGoals[i];
                    }

                    // So far the edits exist only in the data object. SetPrescriptionData copies
                    // them into PrescriptionJSON so that Save has them to store.
                    SetPrescriptionData(variableRatePrescription, prescriptionData_v1);
                    variableRatePrescription.Save();
                }
            }
        }

        /// <summary>
        /// Fills the layer rates in a prescription with a variable rate layer default.
        /// </summary>
        /// <param name="variableRatePrescription"></param>
        /// <param name="variableRateLayerDefault"></param>
        public static void ApplyVariableRateLayerDefault(VariableRatePrescription variableRatePrescription, VariableRateLayerDefault variableRateLayerDefault)
        {
            // Acts only when both the prescription payload and the layer default are V1, and saves
            // only in that case.
            variableRatePrescription.Reload();
            var prescriptionData = variableRatePrescription.ToData();

            if (prescriptionData is VariableRatePrescription_Data_V1)
            {
                var prescriptionData_v1 = (VariableRatePrescription_Data_V1)prescriptionData;

                var layerData = VariableRateLayerDefault_Manager.GetLayerDefaultData(variableRateLayerDefault);
                if (layerData is VariableRateLayerDefault_Data_V1)
                {
                    var layerDefault_v1 = (VariableRateLayerDefault_Data_V1)layerData;

                    // Copies only product names and zone rates, five products by ten zones, so
                    // both sides need at least those sizes.
                    for (int i = 0; i < 5; i++)
                    {
                        prescriptionData_v1.Products[i].ProductName = layerDefault_v1.Products[i].ProductName;
                        for (int j = 0; j < 10; j++)
                        {
                            prescriptionData_v1.Products[i].ZoneRates[j] = layerDefault_v1.Products[i].ZoneRates[j];
                        }
                    }

                    SetPrescriptionData(variableRatePrescription, prescriptionData_v1);
                    variableRatePrescription.Save();
                }
            }
        }

        /// <summary>
        /// Loads the layer an prescription into a layer default. 
        /// This is used in the kiosk to let the user change the 
        /// active product being edited.
        /// </summary>
        /// <param name="variableRatePrescription"></param>
        /// <returns></returns>
        public static IVariableRateLayerDefault_Data GetLayerDefault(VariableRatePrescription variableRatePrescription)
        {
            // Returns a new V1 layer default filled with the prescription's product names and zone
            // rates. If the payload is not V1, the default is returned unfilled.
            variableRatePrescription.Reload();
            var layerDefault_v1 = new VariableRateLayerDefault_Data_V1();
            var prescriptionData = variableRatePrescription.ToData();

            if (prescriptionData is VariableRatePrescription_Data_V1)
            {
                var prescriptionData_v1 = (VariableRatePrescription_Data_V1)prescriptionData;


                // Mirrors the copy in ApplyVariableRateLayerDefault, so a default read here and
                // applied later restores the same names and rates.
                for (int i = 0; i < 5; i++)
                {
                    layerDefault_v1.Products[i].ProductName = prescriptionData_v1.Products[i].ProductName;
                    for (int j = 0; j < 10; j++)
                    {
                        layerDefault_v1.Products[i].ZoneRates[j] = prescriptionData_v1.Products[i].ZoneRates[j];
                    }
                }
            }
            return layerDefault_v1;
        }

        /// <summary>
        /// Builds a new saved prescription tied to the given crop planting and contact, then copies
        /// each top-soil test that has an NO3 value. If the source is not in the database, the
        /// returned object is new and unsaved, with nothing copied.
        /// </summary>
        public static VariableRatePrescription CopyAsNew(VariableRatePrescription variableRatePrescription, CropPlanting cropPlanting, FarmContact farmContact)
        {
            // This will copy the prescription, and the soil tests so that the variable rate prescription mr is connected to a cropplanting.
            VariableRatePrescription retVal = new VariableRatePrescription(variableRatePrescription.DBInfo);

            if (variableRatePrescription.ExistsInDatabase)
            {
                // Only field, planting, contact, primary map, format, payload and notes are set.
                // Description, dates, second map, legends and prescription file fields keep the
                // new object's defaults.
                retVal.FieldID = variableRatePrescription.FieldID;
                retVal.CropPlantingID = cropPlanting.CropPlantingID;
                retVal.FarmContactID = farmContact.FarmContactID;
                retVal.MapFileReferenceID = variableRatePrescription.MapFileReferenceID;
                retVal.PrescriptionFormat = variableRatePrescription.PrescriptionFormat;

                // Removing the mods. The reason to remove them is because the 
                // zone acres may not match the map area, or the prescription area.
                // We just want the initial map from VRV.
                VariableRatePrescription_Data_V1 prescriptionV1Data = variableRatePrescription.ToData() as VariableRatePrescription_Data_V1;
                if (prescriptionV1Data != null)
                {
                    prescriptionV1Data.Mods = new VariableRatePrescriptionMod_ViewModel[] { };
                }
                // When the payload is not V1, the source JSON is copied as it is, mods included.
                string PrescriptionJSON = prescriptionV1Data?.ToJson() ?? variableRatePrescription.PrescriptionJSON;
                retVal.PrescriptionJSON = PrescriptionJSON;
                retVal.Notes = variableRatePrescription.Notes;
                // Saved before the soil tests are copied, because each copy records this
                // prescription's ID.
                retVal.Save();

                // Copy the soil tests into the new variable rate prescription.
                var allMostRecentSoilTests = SoilTests(variableRatePrescription);
                foreach (SoilTest curSoilTest in allMostRecentSoilTests)
                {
                    // Tests with an empty NO3 are skipped. NO3 is the only measured value carried
                    // over.
                    if (curSoilTest.NO3 != "")
                    {
                        // The copy's N year is the year of the new prescription's
                        // PrescriptionDate, which is not copied from the source. No report or
                        // import date is set.
                        SoilTest newSoilTest = new SoilTest(curSoilTest.DBInfo)
                        {
                            VariableRatePrescriptionID = retVal.VariableRatePrescriptionID,
                            SoilTestFieldAreaID = curSoilTest.SoilTestFieldAreaID,
                            SoilTestSampleNameID = curSoilTest.SoilTestSampleNameID,
                            SoilTestSampleNameRaw = curSoilTest.SoilTestSampleNameRaw,
                            FieldID = curSoilTest.FieldID,
                            ImportType = "VRMR",
                            UseForNYear = retVal.PrescriptionDate.Year.ToString(),
                            NO3 = curSoilTest.NO3,
                            ImportedByFarmContactID = farmContact.FarmContactID
                        };
                        newSoilTest.Save();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// This function returns true if acres and Map are the same as the default OR default acres and map are empty.
        /// </summary>
        /// <param name="variableRatePrescription"></param>
        /// <returns></returns>
        public static bool AcresAndMapSameAsDefaultOrDefaultIsBlank(VariableRatePrescription variableRatePrescription, FieldVRDefault fieldVRDefault)
        {
            // Both acre lists are compared as ToString text. They start as empty strings, which no
            // formatted number equals, so a side whose payload is not V1 keeps empty entries.
            string[] defaultAcreageArray = new string[10];
            string[] rxAcreageArray = new string[10];

            for (int i = 0; i < 10; i++)
            {
                rxAcreageArray[i] = "";
                defaultAcreageArray[i] = "";
            }

            Guid vrdMapId = Guid.Empty;
            Guid rxMapId = Guid.Empty;

            // Get rx data acreages and map id
            var rxData = variableRatePrescription.ToData();
            if (rxData is VariableRatePrescription_Data_V1)
            {
                var rxData_v1 = (VariableRatePrescription_Data_V1)rxData;

                for (int i = 0; i < 10; i++)
                {
                    rxAcreageArray[i] = rxData_v1.ZoneAcres[i].ToString();
                }
            }
            rxMapId = variableRatePrescription.MapFileReferenceID;

            var vrdData = fieldVRDefault.GetPrescriptionData();
            if (vrdData is VariableRatePrescription_Data_V1)
            {
                var vrdData_v1 = (VariableRatePrescription_Data_V1)vrdData;

                for (int i = 0; i < 10; i++)
                {
                    defaultAcreageArray[i] = vrdData_v1.ZoneAcres[i].ToString();
                }
            }
            vrdMapId = fieldVRDefault.MapFileReferenceID;

            // The default counts as blank only if all ten default acres format as "0" and it has
            // no map. A non-V1 default keeps empty strings, which are not "0", so it is never
            // blank. For example, default acres all 0 with an empty map ID return true without
            // looking at the prescription.
            bool vrdDefaultIsBlank = true;
            for (int i = 0; i < 10; i++)
            {
                if ("0" != defaultAcreageArray[i])
                {
                    vrdDefaultIsBlank = false;
                    break;
                }
            }

            if (vrdMapId != Guid.Empty)
            {
                vrdDefaultIsBlank = false;
            }

            if (vrdDefaultIsBlank)
            {
                // If the vrd zone settings are all zero and there isn't a map Id don't consider the vrd settings
                return true;
            }

            // Otherwise every zone's acres and the map must match. For example, prescription acres
            // 10, 5, 0 against default 10, 5, 0 with the same map give true; changing one zone to
            // 6 gives false.
            bool retVal = true;
            for (int i = 0; i < 10; i++)
            {
                if (rxAcreageArray[i] != defaultAcreageArray[i])
                {
                    retVal = false;
                    break;
                }
            }
            // The default's map is compared with the prescription's primary map,
            // MapFileReferenceID.
            if (vrdMapId != rxMapId)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Copies the field default's ten zone acres, zone count and legend colors into the
        /// payload, puts the default's map ID in MapFileReferenceID2, then saves. A non-V1 default
        /// supplies zero acres, ten zones and empty colors instead.
        /// </summary>
        public static void ApplyFieldDefaults(VariableRatePrescription variableRatePrescription, FieldVRDefault fieldVRDefault)
        {
            // Fills the variable rate prescription with the field defaults.
            double[] defaultAcreageArray = new double[10];
            Guid vrdMapReferenceId = Guid.Empty;

            for (int i = 0; i < 10; i++)
            {
                defaultAcreageArray[i] = 0.0;
            }
            vrdMapReferenceId = Guid.Empty;

            // Zeros out acreage
            int defaultNumberOfZones = 10;
            string defaultLegendColors = "";

            var vrdData = fieldVRDefault.GetPrescriptionData();
            if (vrdData is VariableRatePrescription_Data_V1)
            {
                var vrdData_v1 = (VariableRatePrescription_Data_V1)vrdData;

                for (int i = 0; i < 10; i++)
                {
                    defaultAcreageArray[i] = vrdData_v1.ZoneAcres[i];
                }
                defaultNumberOfZones = vrdData_v1.NumberOfZones;
                defaultLegendColors = vrdData_v1.LegendColors;
            }

            vrdMapReferenceId = fieldVRDefault.MapFileReferenceID;


            var rxData = variableRatePrescription.ToData();
            // If the prescription payload is not V1, its JSON is left alone, but the map ID below
            // is still written and saved.
            if (rxData is VariableRatePrescription_Data_V1)
            {
                var rxData_v1 = (VariableRatePrescription_Data_V1)rxData;
                for (int i = 0; i < 10; i++)
                {
                    rxData_v1.ZoneAcres[i] = defaultAcreageArray[i];
                }
                rxData_v1.NumberOfZones = defaultNumberOfZones;
                rxData_v1.LegendColors = defaultLegendColors;
            }
            // The edited rxData object itself is passed, so the changes above reach
            // PrescriptionJSON.
            SetPrescriptionData(variableRatePrescription, rxData);

            variableRatePrescription.MapFileReferenceID2 = vrdMapReferenceId;

            variableRatePrescription.Save();
        }

        /// <summary>
        /// Returns the prescription's non-deleted exports, newest first by export timestamp ticks.
        /// </summary>
        public static List<VariableRatePrescriptionExport> VariableRatePrescriptionExports(VariableRatePrescription variableRatePrescription)
        {
            var retVal = new List<VariableRatePrescriptionExport>();

            string sqlStmnt = "SELECT variablerateprescriptionexportid FROM variablerateprescriptionexports WHERE variablerateprescriptionid=@variablerateprescriptionid and (variablerateprescriptionexports.deleted = 0) order by exporttimestampticks desc;";

            using (SQLiteConnection cn = new SQLiteConnection(variableRatePrescription.DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlStmnt, cn))
                {
                    cmd.Parameters.AddWithValue("@variablerateprescriptionid", variableRatePrescription.VariableRatePrescriptionID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, variableRatePrescription.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    Guid VariableRatePrescriptionExportID = (Guid)dr["variablerateprescriptionexportid"];
                                    retVal.Add(new VariableRatePrescriptionExport(variableRatePrescription.DBInfo, VariableRatePrescriptionExportID));
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns the prescription's non-deleted VR calculations, newest first by creation ticks.
        /// </summary>
        public static List<VRCalc> VRCalcs(VariableRatePrescription variableRatePrescription)
        {
            var retVal = new List<VRCalc>();

            string sqlStmnt = "SELECT vrcalcid FROM vrcalcs WHERE variablerateprescriptionid=@variablerateprescriptionid and (vrcalcs.deleted = 0) order by datecreatedticks desc;";

            List<Guid> VRCalcIDs = new List<Guid>();

            using (SQLiteConnection cn = new SQLiteConnection(variableRatePrescription.DBInfo.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(sqlStmnt, cn))
                {
                    cmd.Parameters.AddWithValue("@variablerateprescriptionid", variableRatePrescription.VariableRatePrescriptionID);
                    using (DataTable dataTable = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, variableRatePrescription.TimingLogger))
                        {
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    Guid VRCalcID = (Guid)dr["vrcalcid"];
                                    VRCalcIDs.Add(VRCalcID);
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }

            // The objects are built only after the connection is disposed, so any database access
            // they make does not overlap this query's connection.
            foreach (var VRCalcID in VRCalcIDs)
            {
                retVal.Add(new VRCalc(variableRatePrescription.DBInfo, VRCalcID));
            }
            return retVal;
        }
    }
}
