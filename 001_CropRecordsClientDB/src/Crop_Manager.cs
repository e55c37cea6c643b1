/*
 * Extension and helper methods for crops. The four list methods share one pattern: open a
 * connection, read the IDs of child rows linked by cropid, close the connection, and only then
 * construct each child object from the crop's DBInfo and that ID, keeping the query's order.
 * DefaultAIModels instead asks the server for the crop's AI models. The plant stand helpers parse,
 * validate and normalise a comma-separated list of target plant stands.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    public static class Crop_Manager
    {
        /// <summary>
        /// Returns the crop's varieties that are not obsolete, sorted by variety name, or an empty
        /// list when there are none.
        /// </summary>
        public static List<CropVariety> CropVarieties(this Crop crop)
        {
            List<CropVariety> retList = new List<CropVariety>();
            List<Guid> idList = new List<Guid>();
            String l_SQL = "SELECT * FROM cropvarieties WHERE ((cropid=@cropid) and (obsolete = 0)) ORDER BY cropvariety;";
            // A new connection is opened for each call from the crop's connection string. It is
            // closed before any CropVariety is built, so the objects are created without this
            // connection held open.
            using (var connection = new SQLiteConnection(crop.DBInfo.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(l_SQL, connection))
                {
                    sqlite_cmd.Parameters.AddWithValue("@cropid", crop.CropID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(sqlite_cmd, crop.TimingLogger))
                        {
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // The ID is read back as text and parsed. A value that is not
                                    // a GUID throws FormatException and ends the call.
                                    Guid g = new Guid(row["cropvarietyid"].ToString());
                                    idList.Add(g);
                                }
                            }
                        }
                    }
                }
                connection.Close();
            }

            foreach (Guid l_CropVarietyID in idList)
            {
                CropVariety l_CropVariety = new CropVariety(crop.DBInfo, l_CropVarietyID);
                retList.Add(l_CropVariety);
            }
            return retList;
        }

        /// <summary>
        /// Filters on the deleted flag, unlike CropVarieties, which filters on obsolete, and sorts
        /// by insect name.
        /// </summary>
        public static List<CropInsect> CropInsects(this Crop crop)
        {
            List<CropInsect> retList = new List<CropInsect>();
            List<Guid> idList = new List<Guid>();
            String l_SQL = "SELECT * FROM cropinsects WHERE ((cropid=@cropid) and (deleted = 0)) ORDER BY insectname;";
            using (var connection = new SQLiteConnection(crop.DBInfo.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(l_SQL, connection))
                {
                    sqlite_cmd.Parameters.AddWithValue("@cropid", crop.CropID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(sqlite_cmd, crop.TimingLogger))
                        {
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid g = new Guid(row["cropinsectid"].ToString());
                                    idList.Add(g);
                                }
                            }
                        }
                    }
                }
                connection.Close();
            }

            foreach (Guid l_CropInsectID in idList)
            {
                CropInsect l_CropInsect = new CropInsect(crop.DBInfo, l_CropInsectID);
                retList.Add(l_CropInsect);
            }
            return retList;
        }

        /// <summary>
        /// Same shape as CropInsects, but over cropdiseases and sorted by disease name.
        /// </summary>
        public static List<CropDisease> CropDiseases(this Crop crop)
        {
            List<CropDisease> retList = new List<CropDisease>();
            List<Guid> idList = new List<Guid>();
            String l_SQL = "SELECT * FROM cropdiseases WHERE ((cropid=@cropid) and (deleted = 0)) ORDER BY diseasename;";
            using (var connection = new SQLiteConnection(crop.DBInfo.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(l_SQL, connection))
                {
                    sqlite_cmd.Parameters.AddWithValue("@cropid", crop.CropID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(sqlite_cmd, crop.TimingLogger))
                        {
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid g = new Guid(row["cropdiseaseid"].ToString());
                                    idList.Add(g);
                                }
                            }
                        }
                    }
                }
                connection.Close();
            }

            foreach (Guid l_CropDiseaseID in idList)
            {
                CropDisease l_CropDisease = new CropDisease(crop.DBInfo, l_CropDiseaseID);
                retList.Add(l_CropDisease);
            }
            return retList;
        }

        /// <summary>
        /// For each model the server lists, the model is first fetched by its path and awaited, and
        /// then a fresh copy of the listed fields is added. The fetch's return value is not used
        /// here, and models are handled one at a time in list order.
        /// </summary>
        public static async Task<List<ElnoRexCropAIModel>> DefaultAIModels(this Crop crop, ClientDeviceUser client)
        {
            var srServer = client.GetSRServerConnection();
            List<ElnoRexCropAIModel> retval = new List<ElnoRexCropAIModel>();
            // ConfigureAwait(false) lets the continuations run without returning to the caller's
            // synchronization context.
            var cropAIList = await ElnoRexCropAIModel_ServerRequests.GetElnoRexCropAIModel_ByCropID(srServer, crop.CropID).ConfigureAwait(false);
            foreach (var aiModel in cropAIList)
            {
                await CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels.GetElnoRexAIModels1.GetElnoRexAIModel(srServer, aiModel.AIModelPath).ConfigureAwait(false);
                retval.Add(new ElnoRexCropAIModel()
                {
                    AIModelPath = aiModel.AIModelPath,
                    CropAIModelID = aiModel.CropAIModelID,
                    CropID = aiModel.CropID,
                    DetectionType = aiModel.DetectionType,
                    ShapeKey = aiModel.ShapeKey,
                    IsCropType = aiModel.IsCropType
                });
            }
            
            return retval;
        }

        /// <summary>
        /// Stages come back in sortorder rather than by name, and deleted stages are skipped.
        /// </summary>
        public static List<CropDevelopmentStage> CropDevelopmentStages(this Crop crop)
        {
            List<CropDevelopmentStage> retList = new List<CropDevelopmentStage>();
            List<Guid> idList = new List<Guid>();
            String l_SQL = "SELECT * FROM cropdevelopmentstages WHERE ((cropid=@cropid) and (deleted = 0)) ORDER BY sortorder;";
            using (var connection = new SQLiteConnection(crop.DBInfo.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(l_SQL, connection))
                {
                    sqlite_cmd.Parameters.AddWithValue("@cropid", crop.CropID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(sqlite_cmd, crop.TimingLogger))
                        {
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    Guid g = new Guid(row["cropdevelopmentstageid"].ToString());
                                    idList.Add(g);
                                }
                            }
                        }
                    }
                }
                connection.Close();
            }

            foreach (Guid l_CropDevelopmentStageID in idList)
            {
                CropDevelopmentStage l_CropDevelopmentStage = new CropDevelopmentStage(crop.DBInfo, l_CropDevelopmentStageID);
                retList.Add(l_CropDevelopmentStage);
            }
            return retList;
        }


        /// <summary>
        /// Calls Delete on each current stage in turn and returns true whenever no exception is
        /// thrown. An exception from any Delete stops the loop and leaves the earlier stages
        /// already deleted.
        /// </summary>
        public static bool DeleteAllCropDevelopmentStages(this Crop crop)
        {            
            foreach(CropDevelopmentStage l_CropDevelopmentStage in crop.CropDevelopmentStages())
            {
                l_CropDevelopmentStage.Delete();
            }            
            return true;
        }


        /// <summary>
        /// Normalises the text to a sorted, de-duplicated, comma-joined list. Example: "
        /// 30000,25000.5,abc,30000" parses to 30000 and 25000.5, since abc is skipped and the
        /// repeat dropped, and returns "25000.5,30000". An empty string, null (its Split throws and
        /// is caught) or text with no parsable number returns "".
        /// </summary>
        public static string GetNewCropTargetPlantStandsString(string targetPlantStandsString)
        {
            List<double> plantStandDoubleList = new List<double>();
            if (targetPlantStandsString != "")
            {
                try
                {
                    var b = targetPlantStandsString.Split(',');
                    foreach (string s1 in b)
                    {
                        double plantStand = 0.0;
                        // The text is split on commas before parsing, so AllowThousands never sees
                        // a group separator: "1,000" becomes the two values 1 and 0.
                        if (double.TryParse(s1, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out plantStand))
                        {
                            if (!plantStandDoubleList.Contains(plantStand))
                                plantStandDoubleList.Add(plantStand);
                        }
                    }
                }
                catch
                {
                    return "";
                }
            }
            if (plantStandDoubleList.Count == 0)
                return "";

            plantStandDoubleList.Sort();
            List<string> plantStandStringList = new List<string>();
            foreach (double plantStand in plantStandDoubleList)
            {
                // The "0.###" format rounds to at most three decimals and drops trailing zeros, so
                // 2.50 becomes "2.5" and 1.23456 becomes "1.235".
                plantStandStringList.Add(plantStand.ToString("0.###", CultureInfo.InvariantCulture));
            }
            string plantStandStrings = "";
            if (plantStandStringList.Count > 0)
            {
                plantStandStrings = string.Join(",", plantStandStringList.ToArray());              
            }            
            return plantStandStrings;            
        }


        /// <summary>
        /// An empty string counts as valid and means no target plant stands. Any other text is
        /// valid if either helper accepts it.
        /// </summary>
        public static bool ValidateTargetPlantStandString(string targetPlantStandsString)
        {
            if (targetPlantStandsString == "")
                return true;

            if (InputValidationHelper.IsIntOrDouble(targetPlantStandsString))
                return true;

            //must be a list of numbers
            if (InputValidationHelper.IsListOfNumbers(targetPlantStandsString))
                return true;
            
            return false;
        }


        /// <summary>
        /// Parses the same way as GetNewCropTargetPlantStandsString, but keeps the values unrounded
        /// and in order of first appearance rather than sorted. Null or empty input gives an empty
        /// list, because the exception from Split is swallowed.
        /// </summary>
        public static List<double> GetTargetPlantStandsList(string targetPlantStandsString)
        {
            List<double> plantStandDoubleList = new List<double>();
            if (targetPlantStandsString != "")
            {
                try
                {
                    var splitPlantStandStrings = targetPlantStandsString.Split(',');
                    foreach (string s1 in splitPlantStandStrings)
                    {
                        double plantStand = 0.0;
                        if (double.TryParse(s1, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out plantStand))
                        {
                            // Repeats are removed by exact double equality, so "2,2.0" yields a
                            // single 2.
                            if (!plantStandDoubleList.Contains(plantStand))
                                plantStandDoubleList.Add(plantStand);
                        }
                    }
                }
                catch
                {

                }
            }
            return plantStandDoubleList;
        }
    }
}
