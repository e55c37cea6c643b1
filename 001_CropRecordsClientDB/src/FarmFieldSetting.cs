/*
 * Supplies the schema statements and a re-download request for the farmfieldsettings table. The
 * schema methods only append SQL text to the caller's ChangesToMake list and run nothing
 * themselves. ReDownloadData saves a TableDataRequest that asks for the farmfieldsetting data
 * again.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public class FarmFieldSetting_EventArgs : CR_EventArgs
    {
        public Guid FarmID= Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FarmFieldSettingID = Guid.Empty;
    }

    public static class FarmFieldSetting_DB
    {

        public static void CreateTable(List<string> ChangesToMake)
        {
            // The fresh table already includes autogeneratewatermaps and both indexes, which are
            // the same things Update1 and Update2 append.
            ChangesToMake.Add("CREATE TABLE farmfieldsettings(farmfieldsettingid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,fieldid GUID NOT NULL,active  INTEGER DEFAULT 0,autogeneratewatermaps  INTEGER DEFAULT 0,CONSTRAINT farmfieldsettings_pkey PRIMARY KEY (farmfieldsettingid));");
            ChangesToMake.Add("CREATE INDEX farmfieldsettings_primary_key ON farmfieldsettings(farmfieldsettingid);");
            ChangesToMake.Add("CREATE INDEX farmfieldsettings_farmandfield_key ON farmfieldsettings(farmid,fieldid);");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
        /// <summary>
        /// Used to alter the table
        /// </summary>
        /// <param name="ChangesToMake"></param>
        public static void Update1(List<string> ChangesToMake)
        {
            // Appends the same two index statements that CreateTable includes.
            ChangesToMake.Add("CREATE INDEX farmfieldsettings_primary_key ON farmfieldsettings(farmfieldsettingid);");
            ChangesToMake.Add("CREATE INDEX farmfieldsettings_farmandfield_key ON farmfieldsettings(farmid,fieldid);");
        }

        /// <summary>
        /// Used to alter the table
        /// </summary>
        /// <param name="ChangesToMake"></param>
        public static void Update2(List<string> ChangesToMake)
        {
            // Existing rows receive the default 0, so they load with AutoGenerateWaterMaps set to
            // false.
            ChangesToMake.Add("ALTER TABLE farmfieldsettings ADD COLUMN autogeneratewatermaps INTEGER DEFAULT 0;");
        }
        #region "Custom Redownload"
        /// <summary>
        /// The request is saved in the user's login database and tagged with this device and the
        /// given queue sequence, with Errors cleared.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            TableDataRequest td = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            td.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            td.ObjectType = "farmfieldsetting";
            td.QueueSeq = queueSeq;
            td.Errors = false;
            td.Save();
        }
        #endregion
    }
}
