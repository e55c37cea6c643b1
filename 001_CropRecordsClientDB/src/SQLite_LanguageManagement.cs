/*
 * Creates and fills the syncorders table, which maps each table name to a numeric priority, and
 * reads it back sorted by that priority. SyncOrder_DB supplies the CREATE statements for a caller
 * to run. It then writes two hard-coded lists, admin-only tables followed by regular tables, in
 * one transaction. SyncOrder_Manager holds a DBInfo and loads every row ordered by ascending
 * priority. A table that is added without a priority gets 50000, which places it after every
 * listed entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{

    /// <summary>
    /// Schema and seed data for the syncorders table. Both methods are static and keep no state
    /// between calls.
    /// </summary>
    public static class SyncOrder_DB
    {
        /// <summary>
        /// Only appends SQL text to ChangesToMake, and executing it is left to the caller. Running
        /// the CREATE TABLE a second time on the same database would fail because the table already
        /// exists.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            // tablename is the primary key, so each table has one priority. The default of 50000
            // is above the highest listed value of 12500, so an unlisted table sorts last.
            ChangesToMake.Add("CREATE TABLE syncorders(tablename TEXT NOT NULL,priority INTEGER DEFAULT 50000,CONSTRAINT tablename_pkey PRIMARY KEY (tablename));");
            ChangesToMake.Add("CREATE INDEX syncorders_tablename_key ON syncorders(tablename);");
        }

        /// <summary>
        /// Needs the syncorders table to exist already. Can be run more than once, because every
        /// row is upserted by table name.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo)
        {
            List<SyncOrder> SyncOrders = new List<SyncOrder>();
            // The admin list is inserted first. If a name appeared in both lists, the regular
            // list's priority would be the one kept.
            SyncOrders.AddRange(GetAdminOnlySyncOrders());
            SyncOrders.AddRange(GetRegularSyncOrders());

            using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
            {
                con.Open();
                // All rows go in under one transaction. If any insert throws, Commit is never
                // reached and disposing the transaction rolls back the whole batch.
                using (SQLiteTransaction trans = con.BeginTransaction())
                {
                    // INSERT OR REPLACE swaps out an existing row with the same tablename instead
                    // of failing on the primary key, which is what makes a re-run update
                    // priorities.
                    string sqlList = "INSERT OR REPLACE INTO syncorders (tablename, priority) VALUES (@tablename,@priority)";
                    using (SQLiteCommand command1 = new SQLiteCommand(sqlList, con))
                    {
                        command1.Parameters.Add("@tablename", DbType.String);
                        // The highest priority in the lists is 12500, which fits within Int16's
                        // maximum of 32767.
                        command1.Parameters.Add("@priority", DbType.Int16);
                        // The command and its two parameters are created once, and only their
                        // values change for each row before it is executed.
                        foreach (SyncOrder item in SyncOrders)
                        {
                            command1.Parameters["@tablename"].Value = item.TableName;
                            command1.Parameters["@priority"].Value = item.Priority;
                            command1.ExecuteNonQuery();
                        }
                    }
                    // The data is visible to other connections only after this commit.
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Entries sharing 1010 have no order among themselves. Grouped entries step up by one from
        /// the group's base, for example crops 1100, cropstages 1101 and cropvarieties 1102, so an
        /// ascending read returns them in the listed order. The group bases are 1100, 1150, 1175,
        /// 1190 and 1200.
        /// </summary>
        private static List<SyncOrder> GetAdminOnlySyncOrders()
        {
            // A new list is built on each call, so callers may change it without affecting later
            // calls.
            return new List<SyncOrder>()
               {
                    new SyncOrder("adjacentcroptypes",1010 ),
                    new SyncOrder("crophealths",1010 ),
                    new SyncOrder("cropgroups",1010 ),
                    new SyncOrder("herbicidegroups",1010 ),
                    new SyncOrder("herbiciderateunits",1010 ),
                    new SyncOrder("croprecordsprices",1010 ),
                    new SyncOrder("inoculants",1010 ),
                    new SyncOrder("fertilizers",1010 ),
                    new SyncOrder("fertilizerrateunits" ,1010),
                    new SyncOrder("machinecontrollertypes" ,1010),
                    new SyncOrder("equipmentmanufacturers" ,1010 ),
                    new SyncOrder("equipmenttypes" ,1010 ),
                    new SyncOrder("fieldworktypes" ,1010 ),
                    new SyncOrder("harvestoperationtypes" ,1010 ),
                    new SyncOrder("airdrillopenertypes" ,1010 ),
                    new SyncOrder("airdrillopenerwidths" ,1010 ),
                    new SyncOrder("airdrillpackertypes" ,1010 ),
                    new SyncOrder("airdrillfertplacements" ,1010 ),
                    new SyncOrder("airdrilltemplates" ,1010 ),
                    new SyncOrder("airdrilltypes" ,1010 ),
                    new SyncOrder("insecticidegroups" ,1010 ),
                    new SyncOrder("notecategories" ,1010 ),
                    new SyncOrder("overallratings" ,1010 ),
                    new SyncOrder("partcategories" ,1010 ),
                    new SyncOrder("plantgroups" ,1010 ),
                    new SyncOrder("seedrateunits" ,1010 ),
                    new SyncOrder("surfactants" ,1010 ),
                    new SyncOrder("fertilizermetertypes" ,1010),
                    new SyncOrder("fertilizermeters",1010 ),
                    new SyncOrder("fertilizerapplicatortypes" ,1010),
                    new SyncOrder("weeddistributions" ,1010 ),
                    new SyncOrder("weedseverities" ,1010 ),
                    new SyncOrder("weedtypes" ,1010 ),
                    new SyncOrder("tissuetestfieldareas" ,1010 ),
                    new SyncOrder("soiltestfieldareas" ,1010),
                    new SyncOrder("producttypes" ,1010),

                    //Level 1100
                    new SyncOrder("crops",1100 ),
                    new SyncOrder("cropstages",1101 ),
                    new SyncOrder("cropvarieties",1102 ),
                    new SyncOrder("cropdevelopmentstages",1103 ),
                    new SyncOrder("cropdiseases",1104 ),
                    new SyncOrder("cropdiseaseseverities",1105 ),
                    new SyncOrder("cropinsects",1106 ),
                    new SyncOrder("cropinsectseverities",1107 ),

                    //Level 1150
                    new SyncOrder("herbicides",1150 ),
                    new SyncOrder("herbiciderates",1151 ),

                    
                    //Level 1175 Aircart Templates
                    new SyncOrder("aircarttemplates",1175 ),
                    new SyncOrder("aircarttemplatemachinecontrollers", 1176 ),
                    new SyncOrder("aircarttemplatetankconfigurations" ,1177),
                        
                    
                    new SyncOrder("fertilizingunittemplates",1190 ),
                    new SyncOrder("fertilizingunittemplatefertilizermeters",1191 ),

                    new SyncOrder("weeds",1200 ),
                    new SyncOrder("weedstages",1201),

               };
        }

        /// <summary>
        /// Priorities run from 500 to 12500. filereferences at 500 and gpslocations at 501 are
        /// below the admin lists' lowest value of 1010, so they come first in ascending order,
        /// ahead of every admin table. The syncorders table itself is listed at 11050, and
        /// taggedpoints at 10350.
        /// </summary>
        private static List<SyncOrder> GetRegularSyncOrders()
        {
            // Several priorities are shared by many tables, among them 10000, 10115, 10300 and
            // 10350. Sorting by priority alone leaves the order within such a group to SQLite.
            return new List<SyncOrder>()
            {
                    new SyncOrder("filereferences",500),
                    new SyncOrder("gpslocations",501 ),
                    //Level 10000
                    new SyncOrder("companies",10000 ),
                    new SyncOrder("contacts",10000 ),
                    new SyncOrder("farms",10000 ),
                    new SyncOrder("farmcontacts",10000 ),
                    new SyncOrder("companyfarmpermissions",10000 ),
                    new SyncOrder("companycontactroles",10000 ),
                    new SyncOrder("farmfieldsettings",10000 ),
                    new SyncOrder("fields",10000 ),

                    //Level 10100
                    new SyncOrder("farmsubscribers",10100),

                    //level 10102
                    new SyncOrder("companyaddresses",10102 ),

                    //Level 10103
                    new SyncOrder("addresses", 10103),

                    //Level 10110
                    new SyncOrder("productmixes",10110 ),
                    new SyncOrder("productmixproducts",10111 ),

                    new SyncOrder("soiltestreportformats",10115 ),
                    new SyncOrder("landformmods",10115 ),
                    new SyncOrder("companycrophealths",10115 ),
                    new SyncOrder("companycropsettings",10115 ),
                    new SyncOrder("companydefaultmapbuilders",10115 ),
                    new SyncOrder("variableratelayerdefaults",10115 ),
                    new SyncOrder("variablerateyielddefaults",10115 ),

                    //Level 10200
                    new SyncOrder("farmmaps",10200 ),
                    new SyncOrder("companyfarmmappingnotes",10201 ),
                    new SyncOrder("companyfarmresponsibilities",10202 ),
                    new SyncOrder("companyfarmresponsibilitynotes",10203 ),
                    new SyncOrder("companyfarmrxandreportsnotes",10204 ),
                    new SyncOrder("companyfarmrxoperations",10205 ),
                    new SyncOrder("companyfarmrxoperationfielddetails",10206 ),
                    new SyncOrder("farmseedingrates",10207 ),
                    new SyncOrder("farmseedratecalcs",10208 ),
                    new SyncOrder("farmcontactroles",10209 ),


                    //Level 10300
                    new SyncOrder("fieldowners",10300 ),
                    new SyncOrder("fieldregions",10300 ),
                    new SyncOrder("fieldhydrologies",10300 ),
                    new SyncOrder("fieldmaps",10300 ),
                    new SyncOrder("fieldsoilproperties",10300 ),
                    new SyncOrder("fieldsoilsamplepointshistories",10300 ),
                    new SyncOrder("fieldvrdefaults",10300 ),

                    //Level 10350
                    new SyncOrder("companyfarmsettings",10350 ),
                    new SyncOrder("companyfarmsoilsamplingnotes" ,10350),
                    new SyncOrder("companyfarmswatmapsnotes",10350 ),
                    new SyncOrder("companyfertilizerlimits",10350 ),
                    new SyncOrder("companygrowergroups",10350 ),
                    new SyncOrder("companymapsettings",10350 ),
                    new SyncOrder("companysalesregioncontacts",10350 ),
                    new SyncOrder("companysalesregions",10350 ),
                    new SyncOrder("companysoilsamplepackages",10350 ),
                    new SyncOrder("companyvrcroptypes",10350 ),
                    new SyncOrder("companyvrlegends",10350 ),
                    new SyncOrder("taggedpoints",10350 ),

                    //Level 10400
                    new SyncOrder("cropplantings",10400 ),
                    new SyncOrder("cropplantingvarieties",10401 ),
                    new SyncOrder("cropplantingyields",10402 ),


                    //Level 10450
                    new SyncOrder("cropplantinghydrologies",10450 ),

                    //Level 10500
                    new SyncOrder("weedobservations",10500 ),
                    new SyncOrder("weedobservationcropstages",10501 ),
                    new SyncOrder("weedobservationdetails" ,10502),
                    new SyncOrder("insectobservationdetails" ,10503),
                    new SyncOrder("diseaseobservationdetails" ,10504),
                    new SyncOrder("crophealthobservationdetails" ,10505),
                    new SyncOrder("plantstandobservations" ,10506),
                    new SyncOrder("vrzoneobservations",10507 ),
                    new SyncOrder("map3ds",10508 ),

                    //Level 10550
                    new SyncOrder("blends",10550 ),
                    new SyncOrder("blendfertilizers", 10551),

                    //Level 10570
                    new SyncOrder("farmfertilizerratelimits",10570 ),

                    //Level 10600
                    new SyncOrder("soiltests",10600 ),
                    new SyncOrder("soiltestsamplenames",10601 ),
                    new SyncOrder("tissuetests",10602 ),
                    new SyncOrder("tissuetestsamplenames",10603 ),

                    //Level 10650
                    new SyncOrder("farmequipment",10650 ),
                    new SyncOrder("equipment" ,10651),
                    new SyncOrder("equipmentfuel" ,10652),
                    new SyncOrder("equipmentmaintenance" ,10653),
                    new SyncOrder("fertilizingunits" ,10654),
                    new SyncOrder("fertilizingunitconfigs" ,10655),
                    new SyncOrder("aircarts" ,10656),
                    new SyncOrder("aircarttankconfigurations" ,10657),
                    new SyncOrder("aircartmachinecontrollers" ,10658),
                    new SyncOrder("airdrills" ,10659),
                    new SyncOrder("airdrillconfigs" ,10660),

                    //Level 10700
                    new SyncOrder("fieldworkorders",10700 ),
                    new SyncOrder("fieldworkorderblends",10701 ),
                    new SyncOrder("fieldworkorderfertilizers",10702 ),
                    new SyncOrder("fieldworkorderfieldworks",10703 ),
                    new SyncOrder("fieldworkorderharvests",10704 ),
                    new SyncOrder("fieldworkorderpriorities",10705 ),
                    new SyncOrder("fieldworkorderproducts",10706 ),
                    new SyncOrder("fieldworkorderroles",10707 ),
                    new SyncOrder("fieldworkorderseedrates",10708 ),
                    new SyncOrder("fieldworkordersoiltests",10709 ),

                    //Level 10720
                    new SyncOrder("fieldoperations",10720 ),
                    new SyncOrder("fieldoperationblends",10721 ),
                    new SyncOrder("fieldoperationfertilizers",10722 ),
                    new SyncOrder("fieldoperationfieldworks" ,10723),
                    new SyncOrder("fieldoperationgroundtruthdata" ,10724),
                    new SyncOrder("fieldoperationharvests",10725 ),
                    new SyncOrder("fieldoperationmappingdata" ,10726),
                    new SyncOrder("fieldoperationproducts",10727 ),
                    new SyncOrder("fieldoperationseedrates",10728 ),
                    new SyncOrder("fieldoperationswatmapsdata",10729 ),

                    //Level 10800
                    new SyncOrder("fertilityplans",10800 ),
                    new SyncOrder("fertilityplanblends",10801 ),
                    new SyncOrder("fertilityplancropplantings",10802 ),
                    new SyncOrder("fertilityplancropplantingblends",10803 ),

                    //Level 10850
                    new SyncOrder("variablerateprescriptions",10850 ),
                    new SyncOrder("variablerateprescriptionexports",10851 ),


                    //Level 10900
                    new SyncOrder("vrcalcbatches",10900 ),
                    new SyncOrder("vrcalcs",10901 ),

                                     
                    //Level 10950
                    new SyncOrder("pricelistpermissions",10950 ),
                    new SyncOrder("pricelists",10950 ),
                    new SyncOrder("pricelistdiscounts",10955 ),
                    new SyncOrder("productprices",10956 ),

                    //Level 11000
                    new SyncOrder("notes",11000 ),
                    new SyncOrder("notefiles",11001 ),
                    new SyncOrder("usernotes",11002 ),
                    new SyncOrder("syncorders",11050 ),


                    //Level 12000
                    new SyncOrder("variableratesummaryreports" ,12000),
                    new SyncOrder("variableratesummaryreportfields" ,12001),
                    new SyncOrder("variableratemapreports",12010 ),
                    new SyncOrder("variableratemapreportprescriptions" ,12011),
                    new SyncOrder("tissuetestreports",12020 ),
                    new SyncOrder("tissuetestreporttissuetests" ,12021),
                    new SyncOrder("sprayreports",12030 ),
                    new SyncOrder("sprayreportworkorders",12031 ),
                    new SyncOrder("soiltestreports",12040 ),
                    new SyncOrder("soiltestreportfields",12041 ),
                    new SyncOrder("vrzonereports",12050 ),
                    new SyncOrder("vrzonereportobservations" ,12051),
                    new SyncOrder("plantstandreports",12060 ),
                    new SyncOrder("plantstandreportobservations",12061 ),
                    new SyncOrder("map3dreports",12070 ),
                    new SyncOrder("map3dreportfields",12071 ),
                    new SyncOrder("fieldscoutingreports",12080 ),
                    new SyncOrder("fieldscoutingreportfields",12081 ),
                    new SyncOrder("generalfarmreports",12090 ),
                    new SyncOrder("generalfarmreportfiles",12091 ),
                    new SyncOrder("cropreports" ,12100),
                    new SyncOrder("cropreportfields",12101 ),
                    new SyncOrder("fieldhistoryreports",12110 ),
                    new SyncOrder("fieldhistoryreportfields",12111 ),


                    //Level 12500
                    new SyncOrder("farmcontactnotifications",12500 ),

            };

        }

    }

    /// <summary>
    /// Reads the table written by SyncOrder_DB.InitializeData through the connection string in the
    /// supplied DBInfo.
    /// </summary>
    public class SyncOrder_Manager : ISyncOrder_Manager
    {

        /// <summary>
        /// Set once in the constructor, and it supplies the connection string for every query.
        /// </summary>
        private readonly DBInfo _dbinfo;
        public SyncOrder_Manager(DBInfo dbinfo) {
            _dbinfo = dbinfo;
        }

        /// <summary>
        /// Returns every row in ascending priority, so for example gpslocations at 501 comes before
        /// crops at 1100. Returns an empty list if the table has no rows.
        /// </summary>
        public List<SyncOrder> LoadAllSyncOrdersForUnitTesting()
        {
            List<SyncOrder> syncorders = new List<SyncOrder>();
            string sqlList = $"SELECT * from syncorders order by priority";
            // Locking on the Type object is process-wide. It excludes only other code that locks
            // typeof(DatabaseLocker), and it covers opening the connection as well as reading.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(_dbinfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlList, conn))
                    {
                        using (DataTable table1 = new DataTable())
                        {
                            using (SQLiteDataAdapter ad1 = new SQLiteDataAdapter(cmd))
                            {
                                // Fill reads the entire result set into memory before any row is
                                // converted.
                                ad1.Fill(table1);
                                foreach (DataRow row1 in table1.Rows)
                                {
                                    string tablename = row1["tablename"].ToString();
                                    // SQLite hands INTEGER values back as Int64, hence the cast to
                                    // long. The lookup by "Priority" finds the column "priority"
                                    // because the DataTable's column lookup falls back to a
                                    // case-insensitive match.
                                    long priority = (long)row1["Priority"];
                                    syncorders.Add(new SyncOrder(tablename, priority));
                                }
                                conn.Close();
                            }
                        }
                    }
                }
            }
            return syncorders;
        }
    }
}
