/*
 * Builds the SQL that creates and later widens the fieldhydrologies table, and queues a request to
 * fetch its rows again. CreateTable and each UpdateN only append statements to the caller's list,
 * and running them is left to the caller. The updates add columns in the same order those columns
 * appear in the CREATE statement, so applying them in numeric order to a table that lacks them
 * gives the same layout. ReDownloadData is separate from the schema work and writes a
 * TableDataRequest through its own Save call.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB.Models;

public static class FieldHydrology_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // The key is fieldid itself, so the table holds at most one hydrology row per field.
        // Several INTEGER flag columns default to 1 rather than 0, so a row inserted without them
        // reads 1 for those flags.
        ChangesToMake.Add("CREATE TABLE fieldhydrologies(fieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,ze REAL DEFAULT 0.0,irrigationmethod TEXT,bulkdensity  DEFAULT 0.0,lat REAL DEFAULT 0.0,lon REAL DEFAULT 0.0,primaryweatherdatasource TEXT DEFAULT '',calculatetexturesusingsaxton INTEGER DEFAULT 0,autogeneratewatermapscompanyid GUID Default '00000000-0000-0000-0000-000000000000',definedmaxfieldcapacity__mm_per_m REAL DEFAULT 0.0,maxallowabledivergencegreaterthanprobereading__percent REAL DEFAULT 0.0,maxallowabledivergencelessthanprobereading__percent REAL DEFAULT 0.0,capillaryrisemethod TEXT DEFAULT '',watertabledepth REAL DEFAULT 0.0,mingradientforinducingflow REAL DEFAULT 0.0,saturatedflowcondition INTEGER DEFAULT 1,partialderivativeflow INTEGER DEFAULT 1,useexcesscelloverflow INTEGER DEFAULT 1,modelcapillaryrise INTEGER DEFAULT 1,modeloverlandflow INTEGER DEFAULT 1,incorporatetemporaldepressions INTEGER DEFAULT 1,temporaldepressionevaporationfactor REAL DEFAULT 1.0,temporaldepressioninfiltrationfactor REAL DEFAULT 0.1,reintroducestreamlines INTEGER DEFAULT 1,reintroducestreamlinespixelbuffer INTEGER DEFAULT 5,tracksoilmoisture INTEGER DEFAULT 0,publishtrackedsoilmoisture INTEGER DEFAULT 0,publishstandardgrid INTEGER DEFAULT 1,schedulersettings TEXT DEFAULT '',pesslstationid TEXT DEFAULT '',pesslstationkey TEXT DEFAULT '',streamlinesdemotezonesmode INTEGER DEFAULT 0,streamlinesnumberzonestodemote INTEGER DEFAULT 2,flowaccumulationmainminimumpixelcount INTEGER DEFAULT 300,CONSTRAINT fieldhydrologies_pkey PRIMARY KEY (fieldid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
    /// <summary>
    /// SQLite rejects ADD COLUMN for a column that already exists, so each update here applies only
    /// to a table without its columns; a table built by CreateTable already has every one of them.
    /// </summary>
    public static void Update1(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN lat REAL DEFAULT 0.0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN lon REAL DEFAULT 0.0");
    }
    public static void Update3(List<string> ChangesToMake)
    {
        // SQLite fills an added column with its DEFAULT for rows already present, so existing rows
        // read an empty string here rather than NULL.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN primaryweatherdatasource TEXT DEFAULT ''");
    }

    public static void Update4(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN calculatetexturesusingsaxton INTEGER DEFAULT 0");
    }

    public static void Update5(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN autogeneratewatermapscompanyid GUID Default '00000000-0000-0000-0000-000000000000'");
    }
    public static void Update6(List<string> ChangesToMake)
    {
        // The double underscores are part of the column names, so SQL elsewhere must spell them
        // exactly this way.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN definedmaxfieldcapacity__mm_per_m REAL DEFAULT 0.0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN maxallowabledivergencegreaterthanprobereading__percent REAL DEFAULT 0.0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN maxallowabledivergencelessthanprobereading__percent REAL DEFAULT 0.0");
    }
    public static void Update7(List<string> ChangesToMake)
    {
        // Eight columns in one update: three settings start at '' or 0.0, and five flags default
        // to 1, so rows already present read 1 for those flags afterwards.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN capillaryrisemethod TEXT DEFAULT ''");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN watertabledepth REAL DEFAULT 0.0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN mingradientforinducingflow REAL DEFAULT 0.0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN saturatedflowcondition INTEGER DEFAULT 1");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN partialderivativeflow INTEGER DEFAULT 1");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN useexcesscelloverflow INTEGER DEFAULT 1");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN modelcapillaryrise INTEGER DEFAULT 1");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN modeloverlandflow INTEGER DEFAULT 1");
    }
    public static void Update8(List<string> ChangesToMake)
    {
        // Existing rows get 1 for this flag.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN incorporatetemporaldepressions INTEGER DEFAULT 1");
    }
    public static void Update9(List<string> ChangesToMake)
    {
        // Existing rows take 1.0 for the evaporation factor and 0.1 for the infiltration factor.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN temporaldepressionevaporationfactor REAL DEFAULT 1.0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN temporaldepressioninfiltrationfactor REAL DEFAULT 0.1");
    }
    public static void Update10(List<string> ChangesToMake)
    {
        // Existing rows get reintroducestreamlines = 1 and a pixel buffer of 5.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN reintroducestreamlines INTEGER DEFAULT 1");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN reintroducestreamlinespixelbuffer INTEGER DEFAULT 5");
    }
    public static void Update11(List<string> ChangesToMake)
    {
        // The two soil moisture columns default to 0 and publishstandardgrid to 1.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN tracksoilmoisture INTEGER DEFAULT 0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN publishtrackedsoilmoisture INTEGER DEFAULT 0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN publishstandardgrid INTEGER DEFAULT 1");
    }
    public static void Update12(List<string> ChangesToMake)
    {
        // schedulersettings starts as an empty string, not NULL, for every existing row.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN schedulersettings TEXT DEFAULT ''");
    }
    public static void Update13(List<string> ChangesToMake)
    {
        // The station id and key are plain TEXT columns defaulting to ''.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN pesslstationid TEXT DEFAULT ''");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN pesslstationkey TEXT DEFAULT ''");
    }
    public static void Update14(List<string> ChangesToMake)
    {
        // Defaults are 0 for the demote mode, 2 for the zone count and 300 for the minimum pixel
        // count.
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN streamlinesdemotezonesmode INTEGER DEFAULT 0");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN streamlinesnumberzonestodemote INTEGER DEFAULT 2");
        ChangesToMake.Add("ALTER table fieldhydrologies ADD COLUMN flowaccumulationmainminimumpixelcount INTEGER DEFAULT 300");
    }

    /// <summary>
    /// Like FieldRegion_DB.ReDownloadData, the queue sequence is passed in by the caller; the
    /// field, land location, soil property and sampling history versions fix it at "0".
    /// </summary>
    public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
    {
        // Both the target database and the device id come from clientDeviceUser, and the object
        // type is the singular "fieldhydrology" rather than the table name.
        var tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo)
        {
            ClientDeviceID = clientDeviceUser.ClientDeviceID,
            ObjectType = "fieldhydrology",
            QueueSeq = queueSeq,
            Errors = false
        };
        tdr.Save();
    }
}
