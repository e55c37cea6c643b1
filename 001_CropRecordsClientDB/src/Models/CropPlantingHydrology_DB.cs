/*
 * Builds the SQL for the cropplantinghydrologies table and queues a re-download of its rows.
 * CreateTable returns the full current layout as one statement. Update1 through Update8 each add
 * the columns introduced at that step, using the same types and defaults as CreateTable. None of
 * these methods run anything against a database: the schema methods only append strings to the
 * caller's list, and ReDownloadData only builds and saves a TableDataRequest.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// The primary key is cropplantingid alone, so this table can hold at most one hydrology row
    /// per planting.
    /// </summary>
    public static class CropPlantingHydrology_DB
    {
        /// <summary>
        /// Appends one CREATE TABLE statement that already contains every column the UpdateN
        /// methods add. A table built here must not also get those updates, because ADD COLUMN
        /// fails on a column that already exists.
        /// </summary>
        public static void CreateTable(List<string> changesToMake)
        {
            changesToMake.Add("CREATE TABLE cropplantinghydrologies" +
                "(" +
                "cropplantingid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",cropseedtype TEXT" +
                ",cropseeddate INTEGER DEFAULT 0" +
                ",etcpm REAL DEFAULT 0.0" +
                ",dei  DEFAULT 0.0" +
                ",ds REAL DEFAULT 0.0" +
                ",vmc REAL DEFAULT 0.0" +
                ",eceassumed REAL DEFAULT 0.0" +
                ",ecethreshold REAL DEFAULT 0.0" +
                ",maxtheoreticalyield REAL DEFAULT 0.0" +
                ",currentsoilmoisturecontent REAL DEFAULT 0.0" +
                ",rootzonedepthonfirstday REAL DEFAULT 0.0" +
                ",etscalingfactor REAL DEFAULT 0.0" +
                ",gridscalingfactor REAL DEFAULT 0.0" +
                ",mapsupplementarytext TEXT DEFAULT ''" +
                ",layer12etmultiplier REAL DEFAULT 0.4" +
                ",layer24etmultiplier REAL DEFAULT 0.3" +
                ",layer36etmultiplier REAL DEFAULT 0.2" +
                ",layer48etmultiplier REAL DEFAULT 0.1" +
                ",layer12availablewatermultiplier REAL DEFAULT 0.4" +
                ",layer24availablewatermultiplier REAL DEFAULT 0.3" +
                ",layer36availablewatermultiplier REAL DEFAULT 0.2" +
                ",layer48availablewatermultiplier REAL DEFAULT 0.1" +
                ",toplayeretonly INTEGER DEFAULT 1" +
                ",toplayeravailablewateronly INTEGER DEFAULT 1" +
                ",schedulersettings TEXT DEFAULT ''" +
                ",autogeneratewatermaps INTEGER DEFAULT 0" +
                ",croppingsystem TEXT DEFAULT ''" +
                ",surfacemanagement TEXT DEFAULT ''" +
                ",hydrologiccondition TEXT DEFAULT ''" +
                ",zonefactor REAL DEFAULT 1.0" +
                ",CONSTRAINT cropplantinghydrologies_pkey PRIMARY KEY (cropplantingid)" +
                ");");
        }

        /// <summary>
        /// Adds four REAL columns with 0.0 defaults. Rows already in the table read 0.0 for each,
        /// so an unset value cannot be told apart from a stored zero.
        /// </summary>
        public static void Update1(List<string> changesToMake)
        {
            //eceassumed 
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN eceassumed REAL DEFAULT 0.0");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN ecethreshold REAL DEFAULT 0.0");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN maxtheoreticalyield REAL DEFAULT 0.0");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN currentsoilmoisturecontent REAL DEFAULT 0.0");
        }

        public static void Update2(List<string> changesToMake)
        {
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN rootzonedepthonfirstday REAL DEFAULT 0.0");
        }

        public static void Update3(List<string> changesToMake)
        {
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN etscalingfactor REAL DEFAULT 0.0");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN gridscalingfactor REAL DEFAULT 0.0");
        }
        
        public static void Update4(List<string> changesToMake)
        {
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN mapsupplementarytext TEXT DEFAULT ''");
        }

        /// <summary>
        /// The four ET multipliers default to 0.4, 0.3, 0.2 and 0.1, which sum to 1.0, and the four
        /// available-water multipliers use the same split. CreateTable repeats these defaults, so
        /// the two places must match for new and upgraded tables to agree.
        /// </summary>
        public static void Update5(List<string> changesToMake)
        {
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer12etmultiplier REAL DEFAULT 0.4");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer24etmultiplier REAL DEFAULT 0.3");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer36etmultiplier REAL DEFAULT 0.2");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer48etmultiplier REAL DEFAULT 0.1");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer12availablewatermultiplier REAL DEFAULT 0.4");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer24availablewatermultiplier REAL DEFAULT 0.3");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer36availablewatermultiplier REAL DEFAULT 0.2");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN layer48availablewatermultiplier REAL DEFAULT 0.1");
            // Both flags default to 1, so existing rows start with these top-layer-only options on
            // rather than off.
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN toplayeretonly INTEGER DEFAULT 1");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN toplayeravailablewateronly INTEGER DEFAULT 1");
        }

        public static void Update6(List<string> changesToMake)
        {
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN schedulersettings TEXT DEFAULT ''");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN autogeneratewatermaps INTEGER DEFAULT 0");
        }

        public static void Update7(List<string> changesToMake)
        {
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN croppingsystem TEXT DEFAULT ''");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN surfacemanagement TEXT DEFAULT ''");
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN hydrologiccondition TEXT DEFAULT ''");
        }

        /// <summary>
        /// zonefactor defaults to 1.0, not the 0.0 that most numeric columns here use, so rows that
        /// existed before the column get 1.0.
        /// </summary>
        public static void Update8(List<string> changesToMake)
        {
            changesToMake.Add("ALTER TABLE cropplantinghydrologies ADD COLUMN zonefactor REAL DEFAULT 1.0");
        }

        /// <summary>
        /// Queues a fresh download of hydrology rows for this device by saving a TableDataRequest
        /// with ObjectType 'cropplantinghydrology'. Unlike the planting and zone-yield versions, it
        /// does not first delete earlier requests of this type, and the caller supplies the queue
        /// sequence instead of it being fixed at '0'.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "cropplantinghydrology";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }
    }
}
