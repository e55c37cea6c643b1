/*
 * Builds the fieldworkordersoiltests schema and its upgrade steps as SQL strings added to the
 * caller's list, and saves a download request for the table. CreateTable already declares
 * labpriority, numberofdepths and settingsjson, the columns that Update1 and Update2 add to an
 * older table. A new column therefore belongs in both places. ReDownloadData takes its queue
 * sequence from the caller and clears no earlier requests before saving.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FieldWorkOrderSoilTest_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE fieldworkordersoiltests(fieldworkordersoiltestid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldworkorderid GUID NOT NULL,package Text,labpriority INTEGER default 0,numberofdepths Text default '',sampletype Text,settingsjson Text default '',CONSTRAINT fieldworkordersoiltests_pkey PRIMARY KEY (fieldworkordersoiltestid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE fieldworkordersoiltests ADD COLUMN labpriority INTEGER DEFAULT 0");
            ChangesToMake.Add("ALTER TABLE fieldworkordersoiltests ADD COLUMN numberofdepths Text DEFAULT ''");
            // Must come after both ALTER statements because it writes the columns they add. It
            // sets the value explicitly on every row already present.
            ChangesToMake.Add("UPDATE fieldworkordersoiltests SET labpriority=0,numberofdepths=''");
        }
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE fieldworkordersoiltests ADD COLUMN settingsjson Text DEFAULT ''");
            ChangesToMake.Add("UPDATE fieldworkordersoiltests SET settingsjson=''");
        }

        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            TableDataRequest tableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            tableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            tableDataRequest.ObjectType = "fieldworkordersoiltest";
            tableDataRequest.QueueSeq = queueSeq;
            tableDataRequest.Errors = false;
            tableDataRequest.Save();
        }



    }
}
