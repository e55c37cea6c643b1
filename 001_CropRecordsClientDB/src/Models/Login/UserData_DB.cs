/*
 * Queues the schema of the userdata table and its numbered column updates, and can queue a fresh
 * download of that table for a device user.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.Login
{
    public static class UserData_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {

            // This statement already includes every column that Update1 to Update5 add, with one
            // row per userid.
            ChangesToMake.Add(@"CREATE TABLE userdata(userid GUID NOT NULL,deleted INTEGER DEFAULT 0,admin INTEGER DEFAULT 0,admincroppermissions Text,adminweedpermissions Text,adminherbicidepermissions Text,swatmapsgeneration Text,qualevex Text,swatmapbuilder Text Default '',beldavioemployee Text Default '',CONSTRAINT userdata_pkey PRIMARY KEY (userid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"ALTER TABLE userdata ADD COLUMN admincroppermissions Text;");
            ChangesToMake.Add(@"ALTER TABLE userdata ADD COLUMN adminweedpermissions Text;");
            ChangesToMake.Add(@"ALTER TABLE userdata ADD COLUMN adminherbicidepermissions Text;");
            // The new columns have no default, so existing rows would hold NULL; this sets all
            // three to an empty string.
            ChangesToMake.Add(@"UPDATE userdata SET admincroppermissions='',adminweedpermissions='',adminherbicidepermissions='';");
        }
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"ALTER TABLE userdata ADD COLUMN swatmapsgeneration Text;");
            // Same NULL-to-empty fill as Update1, for the single column added here.
            ChangesToMake.Add(@"UPDATE userdata SET swatmapsgeneration='';");
        }

        public static void Update3(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"ALTER TABLE userdata ADD COLUMN qualevex Text;");
            ChangesToMake.Add(@"UPDATE userdata SET qualevex='';");
        }

        public static void Update4(List<string> ChangesToMake)
        {
            // With Default '' the ALTER itself fills existing rows with an empty string, so no
            // UPDATE follows, unlike Update1 to Update3.
            ChangesToMake.Add(@"ALTER TABLE userdata ADD COLUMN swatmapbuilder Text Default '';");
        }
        public static void Update5(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"ALTER TABLE userdata ADD COLUMN beldavioemployee Text Default '';");
        }

        /// <summary>
        /// Saves a TableDataRequest in the login database for this device, with ObjectType
        /// "userdata", QueueSeq "0" and Errors false; no SQL against userdata runs here.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
        {
            var tdt = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tdt.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tdt.ObjectType = "userdata";
            tdt.QueueSeq = "0";
            tdt.Errors = false;
            tdt.Save();
        }
    }
}
