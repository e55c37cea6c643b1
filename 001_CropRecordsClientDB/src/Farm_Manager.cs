using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using LandMapRLibrary;
using Newtonsoft.Json;
using NLog;
using SkiaSharp;
using JalmeDor.Core.Login;

namespace CropRecordsClientDB
{
    public static partial class Farm_Manager
    {
        /// <summary>
        /// Returns a list containing all of the active blends associated with this farm.
        /// </summary>
        public static List<Blend> Blends(this Farm_Desktop farm)
        {
            //lets make a list of blend objects regarding this farm
            List<Blend> lstBlends = new List<Blend>();

            //lets collect a list of blends associated with this farm from the database.
            List<Guid> blendIDs = new List<Guid>();
            // An unsaved farm (empty ID) yields an empty list rather than a query.
            if (farm.FarmID != Guid.Empty)
            {
                string strSQL = "SELECT blendid FROM blends WHERE farmid=@farmid and deleted=0 and obsolete=0";
                // The lock is taken before the connection opens so only one thread reads the
                // database at a time; the lock object is shared with every other method here.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each blend.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            // IDs are parsed from the text form, so the column
                                            // must hold a GUID string or a value whose ToString
                                            // gives one; anything else throws.
                                            Guid blendID = new Guid(row["blendid"].ToString());
                                            blendIDs.Add(blendID);
                                        }
                                    }
                                }
                            }
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }
            }

            //lets create a blend object for each one and place it in the list.
            foreach (Guid currentBlendID in blendIDs)
            {
                // Each blend is loaded with its own query after the lock is released, so the list
                // can reflect changes made between the two steps.
                Blend dr = new Blend(farm.DBInfo);
                // Blends that fail to load are skipped without notice, so the list can be shorter
                // than the number of rows found.
                if (dr.Load(currentBlendID) == true)
                {
                    lstBlends.Add(dr);
                }
            }

            return lstBlends;
        }

        /// <summary>
        /// Retrieves all the equipment of the farm
        /// </summary>
        public static List<FarmEquipment> FarmEquipment(this Farm_Desktop farm)
        {
            List<FarmEquipment> lstFarmEquipment = new List<FarmEquipment>();

            if (farm.FarmID != Guid.Empty)
            {
                /*
                 * first lets get the list of equipment for this farm from the database.
                 * */
                List<Guid> farmEquipmentIDs = new List<Guid>();

                //now lets get the query from the database.
                string strSQL = "SELECT farmequipmentid FROM farmequipment inner join equipment on farmequipment.equipmentid = equipment.equipmentid WHERE farmid=@farmid and farmequipment.deleted=0 and equipment.deleted=0 ORDER BY equipment.equipmentname";
                using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                {
                    //CONNECTION TO DATABASE
                    connection.Open();

                    // Here the connection opens before the lock is taken, the reverse of the other
                    // methods; only the query runs under the lock.
                    lock (typeof(DatabaseLocker))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each farm equipment.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            Guid farmEquipmentID = new Guid(row["farmequipmentid"].ToString());
                                            farmEquipmentIDs.Add(farmEquipmentID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //CLOSE THE CONNECTION
                    connection.Close();
                }

                //lets create a farm equipment object for each one and place it in the list.
                foreach (Guid currentFarmEquipID in farmEquipmentIDs)
                {
                    FarmEquipment dr = new FarmEquipment(farm.DBInfo);
                    // Equipment rows that fail to load are left out.
                    if (dr.Load(currentFarmEquipID) == true)
                    {
                        lstFarmEquipment.Add(dr);
                    }
                }
            }
            return lstFarmEquipment;
        }

        public static List<Equipment> AirSeeders(this Farm_Desktop farm)
        {
            List<Equipment> lstEquipment = new List<Equipment>();
            // Each call reloads all farm equipment from the database.
            foreach (FarmEquipment farmEquipment in FarmEquipment(farm))
            {
                Equipment equipment = farmEquipment.Equipment;
                // The match is an exact, case-sensitive string compare on the type name.
                if (equipment.EquipmentType == "Air Seeder")
                {
                    lstEquipment.Add(equipment);
                }
            }

            return lstEquipment;
        }

        public static List<Equipment> FertilizerApplicators(this Farm_Desktop farm)
        {
            List<Equipment> lstEquipment = new List<Equipment>();
            foreach (FarmEquipment farmEquipment in FarmEquipment(farm))
            {
                Equipment equipment = farmEquipment.Equipment;
                // The match is an exact, case-sensitive string compare on the type name.
                if (equipment.EquipmentType == "Fertilizer Applicator")
                {
                    lstEquipment.Add(equipment);
                }
            }

            return lstEquipment;
        }

        /// <summary>
        /// Retrieves all the FarmSeedingRates of the farm
        /// </summary>
        public static List<FarmSeedingRate> FarmSeedingRatesWithCategory(this Farm_Desktop farm, CropRecordsClientDB.Models.VariableRate.FarmSeedingRateCropType type)
        {
            List<FarmSeedingRate> seedRates = new List<FarmSeedingRate>();
            // The full list is loaded every time and then filtered in memory.
            foreach (var farmSeedingRate in FarmSeedingRates(farm))
            {
                // "All" means no filter; any other value keeps only rates whose Category equals
                // the enum name exactly.
                if (type.ToString() != "All")
                {
                    if (farmSeedingRate.Category == type.ToString())
                    {
                        seedRates.Add(farmSeedingRate);
                    }
                }
                else
                {
                    seedRates.Add(farmSeedingRate);
                }
            }
            return seedRates;
        }

        public static List<FarmSeedingRate> FarmSeedingRates(this Farm_Desktop farm)
        {
            List<FarmSeedingRate> lstSeedingRates = new List<FarmSeedingRate>();

            if (farm.FarmID != Guid.Empty)
            {
                /*
                 * first lets get the list of seeding rates for this farm from the database.
                 * */
                List<Guid> seedingrateIDs = new List<Guid>();

                //now lets get the query from the database.
                string strSQL = "SELECT farmseedingrateid FROM farmseedingrates WHERE farmid=@farmid and deleted=0";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each seeding rate.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            Guid seedingrateID = new Guid(row["farmseedingrateid"].ToString());
                                            seedingrateIDs.Add(seedingrateID);
                                        }
                                    }

                                    da.Dispose();
                                }
                            }

                            cmd.Dispose();
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }

                foreach (Guid currentFarmSeedingRateID in seedingrateIDs)
                {
                    // These objects are built through their constructor with no load check, unlike
                    // blends, so no row is dropped here.
                    lstSeedingRates.Add(new FarmSeedingRate(farm.DBInfo, currentFarmSeedingRateID));
                }
            }
            return lstSeedingRates;
        }

        /// <summary>
        /// Retrieves all the farm rate limits of the farm
        /// </summary>
        public static List<FarmFertilizerRateLimit> FarmFertilizerRateLimitWithCategory(this Farm_Desktop farm, CropRecordsClientDB.Models.VariableRate.FarmSeedingRateCropType type)
        {
            List<FarmFertilizerRateLimit> seedRates = new List<FarmFertilizerRateLimit>();
            foreach (var farmSeedingRate in FarmFertilizerRateLimits(farm))
            {
                // "All" means no filter; any other value keeps only limits whose Category equals
                // the enum name exactly.
                if (type.ToString() != "All")
                {
                    if (farmSeedingRate.Category == type.ToString())
                    {
                        seedRates.Add(farmSeedingRate);
                    }
                }
                else
                {
                    seedRates.Add(farmSeedingRate);
                }
            }
            return seedRates;
        }

        public static int GetUTMZoneNumber(this Farm_Desktop farm)
        {
            // Zone 13 is also the result for a null farm, so callers can't tell a real zone 13
            // from a missing or unparsable one.
            int utmZone = 13;
            if (farm != null)
            {
                // Falls back to zone 13 when the stripped text is not a whole number, e.g. "UTM
                // Zone 14S" and "14N" both become "14" and parse.
                // A null UTMZone on a non-null farm throws here rather than falling back.
                if (int.TryParse(farm.UTMZone.Replace("utm", "", StringComparison.OrdinalIgnoreCase).Replace("zone", "", StringComparison.OrdinalIgnoreCase).Replace("S", "", StringComparison.OrdinalIgnoreCase).Replace("N", "", StringComparison.OrdinalIgnoreCase).Trim(), out utmZone) == false)
                {
                    utmZone = 13;
                }
            }

            return utmZone;
        }

        public static string GetUTMZoneNS(this Farm_Desktop farm)
        {
            // A null farm, or text with no "s", reports the northern hemisphere.
            string UTMZoneNS = "N";
            if (farm != null)
            {
                // Any "s" anywhere in the text marks the southern hemisphere, so a value such as
                // "UTM Zone 14S" gives "S"; a null UTMZone throws.
                if (farm.UTMZone.ToLowerInvariant().IndexOf("s") >= 0)
                {
                    UTMZoneNS = "S";
                }
            }

            return UTMZoneNS;
        }

        public static List<FarmFertilizerRateLimit> FarmFertilizerRateLimits(this Farm_Desktop farm)
        {
            List<FarmFertilizerRateLimit> lstFarmFertilizerRateLimit = new List<FarmFertilizerRateLimit>();

            if (farm.FarmID != Guid.Empty)
            {
                /*
                 * first lets get the list of fertilizer rate limits for this farm from the database.
                 * */
                List<Guid> farmfertilizerratelimitIDs = new List<Guid>();

                //now lets get the query from the database.
                string strSQL = "SELECT farmfertilizerratelimitid FROM farmfertilizerratelimits WHERE farmid=@farmid and deleted=0";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each rate limit.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            Guid farmfertilizerratelimitID = new Guid(row["farmfertilizerratelimitid"].ToString());
                                            farmfertilizerratelimitIDs.Add(farmfertilizerratelimitID);
                                        }
                                    }

                                    da.Dispose();
                                }
                            }

                            cmd.Dispose();
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }

                foreach (Guid currentfarmfertilizerratelimitID in farmfertilizerratelimitIDs)
                {
                    // These are built through the constructor with no load check, so every ID
                    // found gives one entry.
                    lstFarmFertilizerRateLimit.Add(new FarmFertilizerRateLimit(farm.DBInfo, currentfarmfertilizerratelimitID));
                }
            }
            return lstFarmFertilizerRateLimit;
        }

        /// <summary>
        /// Returns a list containing all of the active seed rates associated with this farm.
        /// </summary>
        public static List<FarmSeedRateCalc> SeedRates(this Farm_Desktop farm)
        {
            //lets make a list of seedrate objects regarding this farm
            List<FarmSeedRateCalc> lstSeedRates = new List<FarmSeedRateCalc>();

            //lets collect a list of seed rates associated with this farm from the database.
            List<Guid> seedingRateIDs = new List<Guid>();
            if (farm.FarmID != Guid.Empty)
            {
                string strSQL = "SELECT farmseedratecalcid FROM farmseedratecalcs WHERE farmid=@farmid and deleted=0";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each seed rate.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            Guid seedingRateID = new Guid(row["farmseedratecalcid"].ToString());
                                            seedingRateIDs.Add(seedingRateID);
                                        }
                                    }

                                    da.Dispose();
                                }
                            }

                            cmd.Dispose();
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }
            }

            //lets create a seedrate object for each one and place it in the list.
            foreach (Guid currentSeedingRateID in seedingRateIDs)
            {
                FarmSeedRateCalc dr = new FarmSeedRateCalc(farm.DBInfo);
                // Rates that fail to load are dropped without notice.
                if (dr.Load(currentSeedingRateID) == true)
                {
                    lstSeedRates.Add(dr);
                }
            }

            return lstSeedRates;
        }

        /// <summary>
        /// Returns a list containing all of the active seed rates associated with this farm for a given crop year
        /// </summary>
        public static List<FarmSeedRateCalc> SeedRates(this Farm_Desktop farm, int cropYear)
        {
            //lets make a list of seedrate objects regarding this farm
            List<FarmSeedRateCalc> lstSeedRates = new List<FarmSeedRateCalc>();

            //lets collect a list of seed rates associated with this farm from the database.
            List<Guid> seedingRateIDs = new List<Guid>();
            if (farm.FarmID != Guid.Empty)
            {
                // Same as the all-years overload, with rows limited to the given crop year.
                string strSQL = "SELECT farmseedratecalcid FROM farmseedratecalcs WHERE farmid=@farmid and deleted=0 and cropyear=@cropyear";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                            cmd.Parameters.AddWithValue("@cropyear", cropYear);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each seed rate.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            Guid seedingRateID = new Guid(row["farmseedratecalcid"].ToString());
                                            seedingRateIDs.Add(seedingRateID);
                                        }
                                    }

                                    da.Dispose();
                                }
                            }

                            cmd.Dispose();
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }
            }

            //lets create a seedrate object for each one and place it in the list.
            foreach (Guid currentSeedingRateID in seedingRateIDs)
            {
                FarmSeedRateCalc dr = new FarmSeedRateCalc(farm.DBInfo);
                if (dr.Load(currentSeedingRateID) == true)
                {
                    lstSeedRates.Add(dr);
                }
            }

            return lstSeedRates;
        }

        /// <summary>
        /// Returns a list containing all of the active seed rates for a given cropyear and variety associated with this farm.
        /// </summary>
        public static List<FarmSeedRateCalc> SeedRatesForCropVariety(this Farm_Desktop farm, int cropYear, CropVariety cropVariety)
        {
            // Queries every rate for the year, then filters by variety in memory; a null
            // cropVariety throws.
            return (from t in farm.SeedRates(cropYear)
                    where t.CropVarietyID == cropVariety.CropVarietyID
                    select t).ToList();
        }

        /// <summary>
        /// Returns the new tissue tests of all the fields planted, including fields planted by other farms.
        /// </summary>
        public static List<TissueTest> GetNewTissueTests(this Farm_Desktop farm)
        {
            List<TissueTest> lstReturnedTissueTests = new List<TissueTest>();
            // Fields planted by other farms are included on purpose, so their tissue tests are
            // returned as well.
            List<Field> lstFieldsWithTissueTests = farm.FieldsPlanted(true);
            // Sorting relies on Field's own comparison and decides the order of the tests
            // returned.
            lstFieldsWithTissueTests.Sort();


            foreach (Field currentField in lstFieldsWithTissueTests)
            {
                List<TissueTest> lstTissueTestForField = FieldManager.GetNewTissueTests(currentField);
                if (lstTissueTestForField.Count > 0)
                {
                    lstReturnedTissueTests.AddRange(lstTissueTestForField);
                }
            }
            return lstReturnedTissueTests;
        }

        /// <summary>
        /// Returns the best current price of the urea fertilizer for this farm, crop year and season.
        /// </summary>
        public static ProductPrice GetNPriceForCropYear(this Farm_Desktop farm, int CropYear, CropRecordsPCL.Models.Season season)
        {
            ProductPrice RetVal = null;
            List<Fertilizer> lstTargetFertilizers = Common.Fertilizers(farm.DBInfo);

            //locate the N Fertilizer
            foreach (Fertilizer currentFertilizer in lstTargetFertilizers)
            {
                // The first fertilizer whose name contains "Urea" (case-sensitive) is taken; if
                // none matches, null is returned.
                if (currentFertilizer.FertilizerName.Contains("Urea"))
                {
                    // The price may itself be null when no current price exists for this farm,
                    // year and season.
                    RetVal = currentFertilizer.GetBestCurrentPriceForFarmAndSeason(farm.FarmID, CropYear, season);
                    break;
                }
            }

            return RetVal;          //should be the N Fertilizer price.
        }

        /// <summary>
        /// take a contact and try to find the link to the farm from the farmcontact table
        /// </summary>
        public static FarmContact GetFarmContact(this Farm_Desktop farm, Contact contact)
        {
            FarmContact RetVal = null;

            // Returns null for an unsaved farm, a contact not yet in the database, or when no link
            // row exists.
            if (farm.FarmID != Guid.Empty && contact.ExistsInDatabase)
            {
                //lets collect a list of FarmContacts associated with this farm from the database.
                string strSQL = "SELECT farmcontactid FROM farmcontacts WHERE contactid=@contactid and farmid=@farmid";
                Guid farmContactID = Guid.Empty;
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            // Parameter names are given without "@" here; they still bind to
                            // @contactid and @farmid in the query.
                            cmd.Parameters.AddWithValue("contactid", contact.ContactID);
                            cmd.Parameters.AddWithValue("farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //get the farmcontactid
                                        farmContactID = (Guid)dt.Rows[0]["farmcontactid"];
                                    }

                                    da.Dispose();
                                }
                            }

                            cmd.Dispose();
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }

                //did we retrieve a new farmContactID?
                if (farmContactID != Guid.Empty)
                {
                    RetVal = new FarmContact(farm.DBInfo, farmContactID);
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Loads a list of FertilityPlans in the database relating to this farm
        /// </summary>
        public static List<FertilityPlan> FertilityPlans(this Farm_Desktop farm)
        {
            //make a list of fertility plans associated with the farm
            List<FertilityPlan> lstFertilityPlans = new List<FertilityPlan>();

            if (farm.FarmID != Guid.Empty)
            {
                //lets collect a list of FertilityPlanIDS associated with this farm from the database.
                List<Guid> fertilityPlanIDs = new List<Guid>();
                // Plans come back newest crop year first; plans that fail to load are dropped
                // without notice.
                string strSQL = "SELECT fertilityplanid FROM fertilityplans WHERE farmid=@farmid and deleted = 0 Order By cropyear DESC";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each FertilityPlan.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            Guid fertilityPlanID = new Guid(row["fertilityplanid"].ToString());
                                            fertilityPlanIDs.Add(fertilityPlanID);
                                        }
                                    }
                                }
                            }
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }

                //lets create a FertilityPlan object for each one and place it in the list
                foreach (Guid currentFertilityPlanID in fertilityPlanIDs)
                {
                    FertilityPlan dr = new FertilityPlan(farm.DBInfo);
                    // A plan that fails to load is left out.
                    if (dr.Load(currentFertilityPlanID) == true)
                    {
                        lstFertilityPlans.Add(dr);
                    }
                }
            }

            return lstFertilityPlans;
        }

        public static List<PriceListPermission> PriceListPermissions(this Farm_Desktop farm)
        {
            //make a list of price list permissions for this farm.
            List<PriceListPermission> lstPriceListPermission = new List<PriceListPermission>();

            //lets collect a list of price list permissions associated with this farm from the database.
            List<Guid> priceListPermissionIDs = new List<Guid>();
            if (farm.FarmID != Guid.Empty)
            {
                // Only permissions whose price list is not deleted are returned, highest priority
                // first; callers that take the first item get the highest-priority permission.
                string strSQL = "SELECT pricelistpermissions.pricelistpermissionid FROM pricelistpermissions INNER JOIN pricelists on pricelistpermissions.pricelistid = pricelists.pricelistid and pricelists.deleted=0 WHERE partyid=@farmid and pricelistpermissions.deleted = 0 ORDER BY pricelistpermissions.priority DESC";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);

                                    //did soemthing turn up?
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each permission.
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            Guid priceListPermissionID = new Guid(row["pricelistpermissionid"].ToString());
                                            priceListPermissionIDs.Add(priceListPermissionID);
                                        }
                                    }
                                }
                            }
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }

                    //lets create a permission object for each one and place it in the list.
                    foreach (Guid currentPriceListPermissionID in priceListPermissionIDs)
                    {
                        PriceListPermission dr = new PriceListPermission(farm.DBInfo);
                        // Permissions that fail to load are left out.
                        if (dr.Load(currentPriceListPermissionID) == true)
                        {
                            lstPriceListPermission.Add(dr);
                        }
                    }
                }
            }

            return lstPriceListPermission;
        }

        /// <summary>
        /// Load all the fields associated with this farm based on the cropyear provided
        /// </summary>
        public static List<Field> FieldsPlanted(this Farm_Desktop farm, int CropYear, bool includeFieldsPlantedByOtherFarms)
        {
            List<string> lstStrFieldIDs = new List<string>();
            List<Field> lstFields = new List<Field>();

            if (farm.FarmID != Guid.Empty)
            {
                string strSQL = "SELECT fields.fieldid, fields.fieldname FROM cropplantings INNER JOIN fields On cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings on fields.fieldid=farmfieldsettings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.active=1 and farmfieldsettings.deleted=0 WHERE cropplantings.farmid=@farmid and cropplantings.deleted = 0 and cropplantings.cropyear=@cropyear and cropplantings.active=1";
                // Including other farms drops the cropplantings.farmid filter, but the
                // farmfieldsettings join still limits results to fields active for this farm.
                if (includeFieldsPlantedByOtherFarms == true)
                {
                    strSQL = "SELECT fields.fieldid, fields.fieldname FROM cropplantings INNER JOIN fields On cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings on fields.fieldid=farmfieldsettings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.active=1 and farmfieldsettings.deleted=0 WHERE cropplantings.deleted = 0 and cropplantings.cropyear=@cropyear and cropplantings.active=1";
                }
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                            cmd.Parameters.AddWithValue("@cropyear", CropYear);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);
                                    // Rows are put into natural numeric order by field name before
                                    // IDs are collected, so "Field 2" comes before "Field 10", and
                                    // the returned list keeps that order.
                                    DataTable sortedDt = dt.ToNaturalNumericOrder(SortColumnName: "fieldname");
                                    //did soemthing turn up?
                                    if (sortedDt != null && sortedDt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each field.
                                        foreach (DataRow row in sortedDt.Rows)
                                        {
                                            string strFieldID = "";
                                            strFieldID = row["fieldid"].ToString();

                                            // One field can have several plantings, so the same ID
                                            // can come back more than once; only its first, sorted
                                            // place is kept.
                                            if (lstStrFieldIDs.Contains(strFieldID) == false)
                                            {
                                                lstStrFieldIDs.Add(strFieldID);
                                            }
                                        }
                                    }

                                    da.Dispose();
                                }
                            }

                            cmd.Dispose();
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }


                //lets create a field object for each one and place it in the list.
                foreach (string currentFieldID in lstStrFieldIDs)
                {
                    // Field objects are built without a load check, so one is returned for every
                    // distinct ID found.
                    Field dr = new Field(farm.DBInfo, new Guid(currentFieldID));
                    lstFields.Add(dr);
                }
            }
            return lstFields;
        }

        public static List<Field> FieldsPlanted(this Farm_Desktop farm, bool includeFieldsPlantedByOtherFarms)
        {
            List<string> lstStrFieldIDs = new List<string>();
            List<Field> lstFields = new List<Field>();

            if (farm.FarmID != Guid.Empty)
            {
                // Unlike the crop-year overload, this one ignores crop year and also drops deleted
                // fields.
                string strSQL = "SELECT fields.fieldid, fields.fieldname FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings on fields.fieldid=farmfieldsettings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.active=1 and farmfieldsettings.deleted=0 WHERE cropplantings.farmid=@farmid and cropplantings.deleted=0 and fields.deleted=0 and cropplantings.active=1";
                if (includeFieldsPlantedByOtherFarms == true)
                {
                    strSQL = "SELECT fields.fieldid, fields.fieldname FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings on fields.fieldid=farmfieldsettings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.active=1 and farmfieldsettings.deleted=0 WHERE cropplantings.deleted=0 and fields.deleted=0 and cropplantings.active=1";
                }
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);
                                    // Rows are sorted naturally by field name so the list order
                                    // matches what users see, e.g. "2" before "10".
                                    DataTable sortedDt = dt.ToNaturalNumericOrder(SortColumnName: "fieldname");
                                    //did soemthing turn up?
                                    if (sortedDt != null && sortedDt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each field.
                                        foreach (DataRow row in sortedDt.Rows)
                                        {
                                            string strFieldID = "";
                                            strFieldID = row["fieldid"].ToString();

                                            // A field planted in several years shows up once per
                                            // planting; duplicates are dropped and the first
                                            // sorted place is kept.
                                            if (lstStrFieldIDs.Contains(strFieldID) == false)
                                            {
                                                lstStrFieldIDs.Add(strFieldID);
                                            }
                                        }
                                    }

                                    da.Dispose();
                                }
                            }

                            cmd.Dispose();
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }

                //lets create a field object for each one and place it in the list.
                foreach (string currentFieldID in lstStrFieldIDs)
                {
                    Field dr = new Field(farm.DBInfo, new Guid(currentFieldID));
                    lstFields.Add(dr);
                }
            }

            return lstFields;
        }

        /// <summary>
        /// Returns the fields that have been planted, that have not been deleted by the user
        /// </summary>
        public static List<Field> FieldsPlantedWithCropsInCropYear(this Farm_Desktop farm, int CropYear)
        {
            //make a list of field names.
            List<string> lstStrFieldIDs = new List<string>();
            List<Field> lstFields = new List<Field>();

            if (farm.FarmID != Guid.Empty)
            {
                // No farmfieldsettings join here, so fields this farm has marked inactive are
                // still returned, and only this farm's plantings count.
                string strSQL = @"SELECT fields.fieldid, fields.fieldname, cropplantingid FROM cropplantings INNER JOIN fields ON cropplantings.fieldid = fields.fieldid WHERE cropplantings.farmid=@farmid 
                                    and cropplantings.deleted=0 and cropplantings.cropyear=@cropyear and fields.deleted=0 and cropplantings.active=1";
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(farm.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                        {
                            cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                            cmd.Parameters.AddWithValue("@cropyear", CropYear);

                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                                {
                                    //load the table from the database, using an sql data adapter.
                                    da.Fill(dt);
                                    DataTable sortedDt = dt.ToNaturalNumericOrder(SortColumnName: "fieldname");
                                    //did soemthing turn up?
                                    if (sortedDt != null && sortedDt.Rows.Count > 0)
                                    {
                                        //now lets cycle through the table, collecting the id of each field.
                                        foreach (DataRow row in sortedDt.Rows)
                                        {
                                            string strFieldID = "";
                                            strFieldID = row["fieldid"].ToString();
                                            string strfieldName = row["fieldname"].ToString();
                                            // The cast needs the column to come back as a Guid; a
                                            // value stored as text would make this throw.
                                            Guid cropPlantingID = (Guid)row["cropplantingid"];

                                            //check this field only if it does not exist.
                                            CropPlanting cropPlanting = new CropPlanting(farm.DBInfo, cropPlantingID);

                                            // A field is kept only when its planting lists at
                                            // least one crop or variety; plantings with an empty
                                            // crop string are skipped. The Contains check keeps a
                                            // field with several plantings from being listed
                                            // twice.
                                            if (string.Compare(cropPlanting.CropsAndVarietiesPlantedString(), "") != 0 && lstStrFieldIDs.Contains(strFieldID) == false)
                                            {
                                                //add this field ID to the list, since it contains crops.
                                                lstStrFieldIDs.Add(strFieldID);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //CLOSE THE CONNECTION
                        connection.Close();
                    }
                }


                //lets create a field object for each one and place it in the list.
                foreach (string currentFieldID in lstStrFieldIDs)
                {
                    // Each field is built by ID alone with no load check, so one is returned for
                    // every distinct ID kept.
                    Field fi = new Field(farm.DBInfo, new Guid(currentFieldID));
                    lstFields.Add(fi);
                }
            }

            return lstFields;
        }
    }
}
